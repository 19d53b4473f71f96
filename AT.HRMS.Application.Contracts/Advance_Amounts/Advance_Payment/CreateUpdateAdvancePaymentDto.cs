using System;

namespace AT.HRMS.Advance_Amounts.Advance_Payment
{
    /// <summary>
    /// Input for creating or updating an advance payment; the invoice number is generated.
    /// </summary>
    public class CreateUpdateAdvancePaymentDto
    {
        public int EmployeeId { get; set; }
        public int DepartmentId { get; set; }
        public DateTime TransactionDate { get; set; }
        public decimal Amount { get; set; }
        public string Details { get; set; } = string.Empty;
    }
}
