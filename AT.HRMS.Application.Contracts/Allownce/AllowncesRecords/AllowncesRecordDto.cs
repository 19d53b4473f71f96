/*
 * Carries an allowance payment out to clients. Its fields match the create/update input, plus two
 * name fields for display.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Allownce.AllowncesRecords
{
    /// <summary>
    /// An allowance payment with its employee's and department's names.
    /// </summary>
    public class AllowncesRecordDto : EntityDto<int>
    {
        public int EmployeeId { get; set; }
        public int DepartmentId { get; set; }
        public DateTime TransactionDate { get; set; }
        public decimal Amount { get; set; }
        public string Details { get; set; } = string.Empty;
        /// <summary>
        /// Only this type has the name fields, and they default to empty strings.
        /// </summary>
        public string EmployeeName { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
    }
}
