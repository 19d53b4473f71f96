using System;

namespace AT.HRMS.AssetsManagement.AssetsAllocationsItems
{
    /// <summary>
    /// Input for an allocated asset line; ItemID names the existing line an allocation or clearance update touches.
    /// </summary>
    public class CreateUpdateAssetsAllocationsItemDto
    {
        public int ItemID { get; set; }
        public int AssetsAllocationId { get; set; }
        public int AssetsInventoryId { get; set; }
        public decimal Quantity { get; set; }
        public string Remarks { get; set; } = string.Empty;
        public string? AssetsDetail { get; set; }
        public string? AssetsCondition { get; set; }
        public bool? IsAssetClear { get; set; }
        public DateTime? ClearanceDate { get; set; }
        public DateTime? ReturnDate { get; set; }
    }
}
