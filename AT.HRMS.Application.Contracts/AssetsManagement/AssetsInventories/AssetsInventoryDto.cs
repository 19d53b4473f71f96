/*
 * Shows one inventory item to clients. It adds the asset type's name and the product number, which
 * the input type does not carry.
 */
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.AssetsManagement.AssetsInventories
{
    /// <summary>
    /// Inventory item as shown to clients, with its asset type's name.
    /// </summary>
    public class AssetsInventoryDto : EntityDto<int>
    {
        public int AssetsTypeId { get; set; }
        /// <summary>
        /// Nullable, so it is null when no type name is filled in.
        /// </summary>
        public string? AssetsTypeName { get; set; }
        public string AssetsName { get; set; } = string.Empty;
        /// <summary>
        /// CreateUpdateAssetsInventoryDto has no such field, so clients only ever read it.
        /// </summary>
        public string ProductNumber { get; set; } = string.Empty;
        public string? SerialNumber { get; set; }
        public string? Supplier { get; set; }
        public decimal PurchasePrice { get; set; }
        /// <summary>
        /// This is a decimal, so stock counts may be fractional.
        /// </summary>
        public decimal Quantity { get; set; }
        public string? Condition { get; set; }
        public string? ShortDescription { get; set; }
    }
}
