using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Recruitment.EducationLevels
{
    /// <summary>
    /// Tenant-owned education level a job position can ask for.
    /// </summary>
    public class EducationLevel : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(100)]
        public string Title { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
