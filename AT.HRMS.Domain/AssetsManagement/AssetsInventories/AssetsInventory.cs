/*
 * Stores one stock item of an asset type as a full-audited aggregate root with an int key, scoped
 * to a tenant through TenantId. StringLength attributes cap each text column.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.AssetsManagement.AssetsInventories
{
    /// <summary>
    /// Stock item of one asset type, numbered "PN-01", "PN-02" ... when created.
    /// </summary>
    public class AssetsInventory : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int AssetsTypeId { get; set; }
        [StringLength(256)]
        public string AssetsName { get; set; } = string.Empty;
        [StringLength(50)]
        public string ProductNumber { get; set; } = string.Empty;
        [StringLength(256)]
        public string? SerialNumber { get; set; }
        [StringLength(256)]
        public string? Supplier { get; set; }
        /// <summary>
        /// Stored with two decimal places. Quantity has no column type here, so it gets the
        /// provider's default decimal mapping.
        /// </summary>
        [Column(TypeName = "decimal(18,2)")]
        public decimal PurchasePrice { get; set; }
        public decimal Quantity { get; set; }
        [StringLength(256)]
        public string? Condition { get; set; }
        [StringLength(1024)]
        public string? ShortDescription { get; set; }
        /// <summary>
        /// A null TenantId marks a row that belongs to the host under ABP's multi-tenancy filter.
        /// </summary>
        public Guid? TenantId { get; set; }
    }
}
