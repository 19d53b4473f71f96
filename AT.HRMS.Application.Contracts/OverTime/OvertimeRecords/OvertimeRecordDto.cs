/*
 * Returns an overtime record with every input field, plus the employee's and department's names
 * for EmployeeId and DepartmentId.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.OverTime.OvertimeRecords
{
    /// <summary>
    /// An overtime record with its employee's and department's names.
    /// </summary>
    public class OvertimeRecordDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
        public int EmployeeId { get; set; }
        public int DepartmentId { get; set; }
        public DateTime TransactionDate { get; set; }
        public decimal Totalhour { get; set; }
        public decimal RatePerHour { get; set; }
        /// <summary>
        /// A decimal like Totalhour and RatePerHour, so these amounts avoid binary floating-point
        /// rounding.
        /// </summary>
        public decimal Amount { get; set; }
        public string Details { get; set; } = string.Empty;
        public string EmployeeName { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
    }
}
