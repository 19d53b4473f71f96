using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Qualification.Languages
{
    /// <summary>
    /// Tenant-owned language name used as a qualification.
    /// </summary>
    public class QualificationLanguage : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
