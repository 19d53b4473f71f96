using System;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.FineManagement.FineTimes
{
    /// <summary>
    /// A fine worked out from hours and a rate, with its invoice number and its employee's and department's names.
    /// </summary>
    public class FineTimeDto : EntityDto<int>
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
        public string InvoiceNumber { get; set; } = string.Empty;
        public string EmployeeName { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
    }
}
