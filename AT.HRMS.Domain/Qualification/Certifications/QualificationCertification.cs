/*
 * Tenant-scoped, soft-deletable lookup row that holds only a certification name of up to 100
 * characters; ABP filters it by TenantId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Qualification.Certifications
{
    /// <summary>
    /// Tenant-owned certification name.
    /// </summary>
    public class QualificationCertification : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
