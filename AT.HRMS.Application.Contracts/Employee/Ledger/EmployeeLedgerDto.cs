using System;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Employee.Ledger
{
    /// <summary>
    /// A debit or credit line of an employee's account as returned to callers, with the running balance.
    /// </summary>
    public class EmployeeLedgerDto : EntityDto<int>
    {
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; } = string.Empty;
        public DateTime TransactionDate { get; set; }
        public string TransactionType { get; set; } = string.Empty;
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
        public decimal Balance { get; set; }
        public string Narration { get; set; } = string.Empty;
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string FormatedDate { get; set; } = string.Empty;
    }
}
