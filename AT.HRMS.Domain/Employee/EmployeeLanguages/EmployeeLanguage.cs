/*
 * Records one language an employee knows as a LanguageId plus four separate skill ids for reading,
 * speaking, writing and understanding, all plain integers with no navigation properties, scoped
 * per tenant.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Employee.EmployeeLanguages
{
    public class EmployeeLanguage : FullAuditedAggregateRoot<int>, IMultiTenant
    {
 
        public int LanguageId { get; set; }
        public int EmployeeId { get; set; }
        public int ReadingSkillId { get; set; }
        public int SpeakingSkillId { get; set; }
        public int WritingSkillId { get; set; }
        public int UnderstandingSkillId { get; set; }
        public Guid? TenantId { get; set; }
    }

}
