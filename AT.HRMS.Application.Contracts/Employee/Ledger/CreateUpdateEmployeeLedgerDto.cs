using System;

namespace AT.HRMS.Employee.Ledger
{
    /// <summary>
    /// Input for a ledger line; EmployeeId, StartDate and EndDate also serve as the ledger query's filter.
    /// </summary>
    public class CreateUpdateEmployeeLedgerDto
    {
        public int EmployeeId { get; set; }
        public DateTime TransactionDate { get; set; }
        public string TransactionType { get; set; } = string.Empty;
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
        public string Narration { get; set; } = string.Empty;
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
