namespace AT.HRMS.AssetsManagement.AssetsInventories
{
    /// <summary>
    /// Input for an inventory item; the product number is assigned by the service.
    /// </summary>
    public class CreateUpdateAssetsInventoryDto
    {
        public int AssetsTypeId { get; set; }
        public string AssetsName { get; set; } = string.Empty;
        public string? SerialNumber { get; set; }
        public string? Supplier { get; set; }
        public decimal PurchasePrice { get; set; }
        public decimal Quantity { get; set; }
        public string? Condition { get; set; }
        public string? ShortDescription { get; set; }
    }
}
