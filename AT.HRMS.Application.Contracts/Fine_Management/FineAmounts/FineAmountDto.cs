using System;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Fine_Management.FineAmounts
{
    /// <summary>
    /// A fine entered as an amount, with its invoice number and its employee's and department's names.
    /// </summary>
    public class FineAmountDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
        public int EmployeeId { get; set; }
        public int DepartmentId { get; set; }
        public string Details { get; set; } = string.Empty;
        public decimal Amount { get; set; }
        public DateTime TransactionDate { get; set; }
        public string InvoiceNumber { get; set; } = string.Empty;
        public string EmployeeName { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
    }
}
