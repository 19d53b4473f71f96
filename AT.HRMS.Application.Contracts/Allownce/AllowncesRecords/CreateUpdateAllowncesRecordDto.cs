using System;

namespace AT.HRMS.Allownce.AllowncesRecords
{
    /// <summary>
    /// Input for creating or updating an allowance payment.
    /// </summary>
    public class CreateUpdateAllowncesRecordDto
    {
        public int EmployeeId { get; set; }
        public int DepartmentId { get; set; }
        public DateTime TransactionDate { get; set; }
        public decimal Amount { get; set; }
        public string Details { get; set; } = string.Empty;
    }
}
