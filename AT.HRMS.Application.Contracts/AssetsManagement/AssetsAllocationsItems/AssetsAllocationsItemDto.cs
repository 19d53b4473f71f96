/*
 * Carries one allocated asset line to clients, with the inventory item's name beside its id and
 * optional return details.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.AssetsManagement.AssetsAllocationsItems
{
    /// <summary>
    /// Allocated asset line as shown to clients, with its inventory item's name and clearance state.
    /// </summary>
    public class AssetsAllocationsItemDto : EntityDto<int>
    {
        /// <summary>
        /// Kept apart from the Id inherited from EntityDto&lt;int&gt;.
        /// </summary>
        public int AssetsAllocationItemId { get; set; }
        public int AssetsAllocationId { get; set; }
        public int AssetsInventoryId { get; set; }
        public string? AssetsInventoryName { get; set; }
        /// <summary>
        /// Nullable, so a line with no linked return holds null here, as IsAssetClear,
        /// ClearanceDate and ReturnDate can.
        /// </summary>
        public int? AssetsClearanceId { get; set; }
        public decimal Quantity { get; set; }
        public string Remarks { get; set; } = string.Empty;
        public string? AssetsDetail { get; set; }
        public string? AssetsCondition { get; set; }
        public bool? IsAssetClear { get; set; }
        public DateTime? ClearanceDate { get; set; }
        public DateTime? ReturnDate { get; set; }
    }
}
