/*
 * Holds input for an overtime record. Totalhour, RatePerHour and Amount are sent as three separate
 * decimals, and none of them is derived here.
 */
using System;

namespace AT.HRMS.OverTime.OvertimeRecords
{
    /// <summary>
    /// Input for creating or updating an overtime record.
    /// </summary>
    public class CreateUpdateOvertimeRecordDto
    {
        public string Name { get; set; } = string.Empty;
        public int EmployeeId { get; set; }
        public int DepartmentId { get; set; }
        public DateTime TransactionDate { get; set; }
        public decimal Totalhour { get; set; }
        public decimal RatePerHour { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// Starts empty, not null, if the client omits it.
        /// </summary>
        public string Details { get; set; } = string.Empty;
    }
}
