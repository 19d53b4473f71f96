/*
 * Returns an off-day work record: all of the input's fields plus the employee's and department's
 * names.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.OverTime.OffdayWorks
{
    /// <summary>
    /// An off-day work record with its employee's and department's names.
    /// </summary>
    public class OffdayWorkDto : EntityDto<int>
    {
        public int EmployeeId { get; set; }
        public int DepartmentId { get; set; }
        public DateTime TransactionDate { get; set; }
        /// <summary>
        /// TimeIn and TimeOut are TimeSpan values, kept separate from the DateTime TransactionDate.
        /// </summary>
        public TimeSpan TimeIn { get; set; }
        public TimeSpan TimeOut { get; set; }
        /// <summary>
        /// A decimal, so amounts avoid binary floating-point rounding.
        /// </summary>
        public decimal RatePerHour { get; set; }
        public string Details { get; set; } = string.Empty;
        public string EmployeeName { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
    }
}
