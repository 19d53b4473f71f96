using System;
using System.Collections.Generic;
using AT.HRMS.AssetsManagement.AssetsAllocationsItems;

namespace AT.HRMS.AssetsManagement.AssetsAllocations
{
    /// <summary>
    /// Input for an asset handover and its lines; the invoice number is assigned by the service.
    /// </summary>
    public class CreateUpdateAssetsAllocationDto
    {
        public int EmployeeId { get; set; }
        public string Details { get; set; } = string.Empty;
        public DateTime TransactionDate { get; set; }
        public List<CreateUpdateAssetsAllocationsItemDto> AssetsAllocationsItems { get; set; } = new();
    }
}
