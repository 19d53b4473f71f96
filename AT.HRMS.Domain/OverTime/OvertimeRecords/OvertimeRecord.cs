/*
 * Tenant-scoped, soft-deletable overtime entry for one employee and department on a date, with
 * hours, rate and amount stored as separate decimal(18,2) columns.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.OverTime.OvertimeRecords
{
    /// <summary>
    /// Overtime hours of an employee at an hourly rate, with the amount due.
    /// </summary>
    public class OvertimeRecord : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
        public int EmployeeId { get; set; }
        public int DepartmentId { get; set; }
        [DataType(DataType.Date)]
        public DateTime TransactionDate { get; set; }
        /// <summary>
        /// Each decimal column keeps two decimal places, so a value such as 1.5 hours fits exactly.
        /// </summary>
        [Column(TypeName = "decimal(18,2)")]
        public decimal Totalhour { get; set; }
        [Column(TypeName = "decimal(18,2)")]
        public decimal RatePerHour { get; set; }
        /// <summary>
        /// Stored alongside hours and rate; this class does not work it out from them.
        /// </summary>
        [Column(TypeName = "decimal(18,2)")]
        public decimal Amount { get; set; }
        [StringLength(256)]
        public string Details { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
