using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Recruitment.JobFunctions
{
    /// <summary>
    /// Tenant-owned job function a job position belongs to.
    /// </summary>
    public class JobFunction : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
