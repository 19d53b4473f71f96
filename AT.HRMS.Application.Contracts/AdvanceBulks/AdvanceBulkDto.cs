using System;
using System.Collections.Generic;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.AdvanceBulks
{
    /// <summary>
    /// A bulk advance with its department's name and its detail lines.
    /// </summary>
    public class AdvanceBulkDto : EntityDto<int>
    {
        public int DepartmentId { get; set; }
        public DateTime TransactionDate { get; set; }
        public decimal TotalAmount { get; set; }
        public string Details { get; set; } = string.Empty;
        public string InvoiceNo { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
        public List<BulkDetailDto> BulkDetails { get; set; } = new();
    }
}
