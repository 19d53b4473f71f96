/*
 * One allocated asset line, giving an inventory id, quantity, remarks, and optional detail and
 * condition text. The line belongs to an allocation through AssetsAllocationId. Once it is
 * returned, it can be tied to an AssetsClearance through the nullable AssetsClearanceId, with the
 * clear flag, clearance date and return date filled in. It is audited and tenant-scoped like its
 * header.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using AT.HRMS.AssetsManagement.AssetsAllocations;
using AT.HRMS.AssetsManagement.AssetsClearance;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.AssetsManagement.AssetsAllocationsItems
{
    public class AssetsAllocationsItem : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int AssetsInventoryId { get; set; }
        public int AssetsAllocationId { get; set; }
        public decimal Quantity { get; set; }
        
        /// <summary>
        /// Nullable so that an item can exist before any clearance covers it.
        /// </summary>
        public int? AssetsClearanceId { get; set; }

        public string Remarks { get; set; } = string.Empty;

        public string? AssetsDetail { get; set; }

        public string? AssetsCondition { get; set; }

        /// <summary>
        /// Excluded from EF Core mapping, so this property is not treated as a persisted navigation
        /// and is only set when code assigns it.
        /// </summary>
        [NotMapped]
        public AssetsAllocation AssetsAllocation { get; set; }

        /// <summary>
        /// Nullable bool, so "not yet decided" is kept apart from an explicit false.
        /// </summary>
        public bool? IsAssetClear { get; set; }

        public DateTime? ClearanceDate { get; set; }

        public DateTime? ReturnDate { get; set; }

        public Guid? TenantId { get; set; }

        /// <summary>
        /// Fully qualified because inside this namespace the bare name AssetsClearance would
        /// resolve to the namespace rather than the class.
        /// </summary>
        public virtual AssetsClearance.AssetsClearance AssetsClearance { get; set; }


    }
}
