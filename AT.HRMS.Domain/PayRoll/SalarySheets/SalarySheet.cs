/*
 * Tenant-scoped, soft-deletable payroll line for one employee, tied to its sheet header through
 * SalarySheetMasterId. Attendance counts are whole numbers, and every money or hours figure is a
 * decimal(18,2) column that keeps two decimal places. The class computes none of its totals
 * itself: gross, grand total and payable are plain settable properties that callers fill in.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.PayRoll.SalarySheets
{
    /// <summary>
    /// One employee's line of a salary sheet: attendance, overtime, deductions and the amount payable.
    /// </summary>
    public class SalarySheet : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        /// <summary>
        /// Id of the salary sheet master row that this line belongs to; it stays 0 until set.
        /// </summary>
        public int SalarySheetMasterId { get; set; }
        public int EmployeeId { get; set; }
        /// <summary>
        /// Whole-number day counts that default to 0 on a new line.
        /// </summary>
        public int Present { get; set; }
        public int Absent { get; set; }
        public int AbsentDays { get; set; }
        [Column(TypeName = "decimal(18,2)")]
        public decimal AbsentAmount { get; set; }
        [Column(TypeName = "decimal(18,2)")]
        public decimal BasicAmount { get; set; }
        [Column(TypeName = "decimal(18,2)")]
        public decimal OverTimeRate { get; set; }
        [Column(TypeName = "decimal(18,2)")]
        public decimal OverTime { get; set; }
        /// <summary>
        /// Hours and the derived amounts sit in separate columns, each holding up to two decimal
        /// places, for example 12.50 hours.
        /// </summary>
        [Column(TypeName = "decimal(18,2)")]
        public decimal OverTimeHours { get; set; }
        [Column(TypeName = "decimal(18,2)")]
        public decimal OverTimeAmount { get; set; }
        [Column(TypeName = "decimal(18,2)")]
        public decimal Fine { get; set; }
        [Column(TypeName = "decimal(18,2)")]
        public decimal Advance { get; set; }
        [Column(TypeName = "decimal(18,2)")]
        public decimal Installment { get; set; }
        [Column(TypeName = "decimal(18,2)")]
        public decimal AddDeductionAmount { get; set; }
        [Column(TypeName = "decimal(18,2)")]
        public decimal GrossAmount { get; set; }
        [Column(TypeName = "decimal(18,2)")]
        public decimal GrandTotal { get; set; }
        [Column(TypeName = "decimal(18,2)")]
        public decimal Payable { get; set; }
        public Guid? TenantId { get; set; }
    }
}
