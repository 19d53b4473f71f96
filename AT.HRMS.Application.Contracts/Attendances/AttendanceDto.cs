/*
 * One shape serves several attendance views. The record's own fields match the create/update
 * input. The employee, branch, department and lookup names, along with the pay, deduction and
 * monthly figures, are extras the input never carries. They are set only by whatever query builds
 * a given view; otherwise they keep their defaults of zero or an empty string.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Attendances
{
    /// <summary>
    /// An attendance record with its employee's names and the pay figures of the sheet views.
    /// </summary>
    public class AttendanceDto : EntityDto<int>
    {
        public int Employeeid { get; set; }
        /// <summary>
        /// Nullable here, though the input's date is not, so a returned row may have no date.
        /// </summary>
        public DateOnly? transationDate { get; set; }
        /// <summary>
        /// TimeIn and TimeOut hold a time of day only, with no date part.
        /// </summary>
        public TimeOnly TimeIn { get; set; }
        public TimeOnly TimeOut { get; set; }
        public int AttendanceTypeId { get; set; }
        public int AttendanceStatusId { get; set; }
        public int MachineNo { get; set; }
        public int OverTimeMinutes { get; set; }
        public string Remarks { get; set; } = string.Empty;
        public string EmployeeName { get; set; } = string.Empty;
        public string EmployeeCode { get; set; } = string.Empty;
        public string FatherName { get; set; } = string.Empty;
        public decimal BasicSalary { get; set; }
        public string BranchName { get; set; } = string.Empty;
        public string BranchCode { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
        public string GenderName { get; set; } = string.Empty;
        public string AttendanceTypeName { get; set; } = string.Empty;
        public string AttendanceStatusName { get; set; } = string.Empty;
        /// <summary>
        /// The money figures are decimals, while the hour figures below are doubles.
        /// </summary>
        public decimal FineAmount { get; set; }
        public decimal AdvanceAmount { get; set; }
        public decimal FuelAmount { get; set; }
        public decimal InstallmentAmount { get; set; }
        public decimal SocialSecurity { get; set; }
        public decimal ProvidentFund { get; set; }
        public double TotalWorkingHours { get; set; }
        public int MonthlyTotalDaysPresent { get; set; }
        public double MonthlyTotalWorkingHours { get; set; }
    }
}
