using System;
using System.Collections.Generic;
using AT.HRMS.AssetsManagement.AssetsAllocationsItems;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.AssetsManagement.AssetsClearance
{
    /// <summary>
    /// Asset return as shown to clients, with the employee's name and the lines it clears.
    /// </summary>
    public class AssetsClaranceDto : EntityDto<int>
    {
        public int EmployeeId { get; set; }
        public string? EmployeeName { get; set; }
        public string Details { get; set; } = string.Empty;
        public DateTime TransactionDate { get; set; }
        public string InvoiceNumber { get; set; } = string.Empty;
        public List<AssetsAllocationsItemDto> AssetsAllocationsItemDto { get; set; } = new();
    }
}
