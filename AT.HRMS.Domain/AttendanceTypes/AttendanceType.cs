/*
 * Holds an audited, soft-deletable attendance type name per tenant.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.AttendanceTypes
{
    /// <summary>
    /// Lookup of attendance types per tenant.
    /// </summary>
    public class AttendanceType : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        /// <summary>
        /// At most 50 characters; starts empty instead of null.
        /// </summary>
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// ABP's tenant filter matches on this; null means host.
        /// </summary>
        public Guid? TenantId { get; set; }
    }
}
