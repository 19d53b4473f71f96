/*
 * Holds an audited, soft-deletable status name scoped per tenant.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.AttendanceStatusess
{
    /// <summary>
    /// Lookup of attendance statuses per tenant.
    /// </summary>
    public class AttendanceStatus : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        /// <summary>
        /// Limited to 50 characters; empty, not null, by default.
        /// </summary>
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// Null means host-owned rather than tenant-owned.
        /// </summary>
        public Guid? TenantId { get; set; }
    }
}
