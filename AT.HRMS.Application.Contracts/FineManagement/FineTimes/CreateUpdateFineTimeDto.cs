using System;

namespace AT.HRMS.FineManagement.FineTimes
{
    /// <summary>
    /// Input for creating or updating a fine worked out from hours and a rate; the invoice number is generated.
    /// </summary>
    public class CreateUpdateFineTimeDto
    {
        public string Name { get; set; } = string.Empty;
        public int EmployeeId { get; set; }
        public int DepartmentId { get; set; }
        public string Details { get; set; } = string.Empty;
        public DateTime TransactionDate { get; set; }
        public decimal Totalhour { get; set; }
        public decimal RatePerHour { get; set; }
        public decimal Amount { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
