using System;

namespace AT.HRMS.OverTime.OffdayWorks
{
    /// <summary>
    /// Input for creating or updating an off-day work record.
    /// </summary>
    public class CreateUpdateOffdayWorkDto
    {
        public int EmployeeId { get; set; }
        public int DepartmentId { get; set; }
        public DateTime TransactionDate { get; set; }
        public TimeSpan TimeIn { get; set; }
        public TimeSpan TimeOut { get; set; }
        public decimal RatePerHour { get; set; }
        public string Details { get; set; } = string.Empty;
    }
}
