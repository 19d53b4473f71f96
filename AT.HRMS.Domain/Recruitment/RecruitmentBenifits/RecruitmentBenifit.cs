using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Recruitment.RecruitmentBenifits
{
    /// <summary>
    /// Tenant-owned benefit a job position can offer.
    /// </summary>
    public class RecruitmentBenifit : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
