using System;
using System.Collections.Generic;
using AT.HRMS.AssetsManagement.AssetsAllocationsItems;

namespace AT.HRMS.AssetsManagement.AssetsClearance
{
    /// <summary>
    /// Input for an asset return; each line names by ItemID the allocated line it clears.
    /// </summary>
    public class CreateUpdateAssetsClearanceDto
    {
        public int EmployeeId { get; set; }
        public string Details { get; set; } = string.Empty;
        public DateTime TransactionDate { get; set; }
        public string InvoiceNumber { get; set; } = string.Empty;
        public List<CreateUpdateAssetsAllocationsItemDto> AssetsAllocationsItems { get; set; } = new();
    }
}
