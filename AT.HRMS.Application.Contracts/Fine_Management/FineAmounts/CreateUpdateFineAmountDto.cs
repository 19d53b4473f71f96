using System;

namespace AT.HRMS.Fine_Management.FineAmounts
{
    /// <summary>
    /// Input for creating or updating a fine entered as an amount; the invoice number is generated.
    /// </summary>
    public class CreateUpdateFineAmountDto
    {
        public string Name { get; set; } = string.Empty;
        public int EmployeeId { get; set; }
        public int DepartmentId { get; set; }
        public string Details { get; set; } = string.Empty;
        public decimal Amount { get; set; }
        public DateTime TransactionDate { get; set; }
    }
}
