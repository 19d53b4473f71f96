using System;
using System.Collections.Generic;

namespace AT.HRMS.AdvanceBulks
{
    /// <summary>
    /// Input for creating or updating a bulk advance with its detail lines; the invoice number is generated.
    /// </summary>
    public class CreateUpdateAdvanceBulkDto
    {
        public int DepartmentId { get; set; }
        public DateTime TransactionDate { get; set; }
        public decimal TotalAmount { get; set; }
        public string Details { get; set; } = string.Empty;
        public List<CreateUpdateBulkDetailDto> BulkDetails { get; set; } = new();
    }
}
