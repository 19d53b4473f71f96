using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.VisitorTransaction.VisitorTypes
{
    /// <summary>
    /// Tenant-owned kind of visitor, such as guest, vendor or candidate.
    /// </summary>
    public class VisitorType : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(256)]
        public string Name { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
