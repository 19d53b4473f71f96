using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.AssetsManagement.AssetsTypes
{
    /// <summary>
    /// Tenant-owned kind of asset that inventory items are filed under.
    /// </summary>
    public class AssetsType : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(256)]
        public string Name { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
