/*
 * Tenant-scoped, soft-deletable off-day work entry that links an employee and a department by id
 * and holds the work period as time-of-day values.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.OverTime.OffdayWorks
{
    /// <summary>
    /// Work done by an employee on an off day, paid at an hourly rate.
    /// </summary>
    public class OffdayWork : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int EmployeeId { get; set; }
        public int DepartmentId { get; set; }
        /// <summary>
        /// Date is only a display hint, and the property stays a full DateTime.
        /// </summary>
        [DataType(DataType.Date)]
        public DateTime TransactionDate { get; set; }
        public TimeSpan TimeIn { get; set; }
        public TimeSpan TimeOut { get; set; }
        /// <summary>
        /// Stored as decimal(18,2), so at most two places after the point.
        /// </summary>
        [Column(TypeName = "decimal(18,2)")]
        public decimal RatePerHour { get; set; }
        [StringLength(256)]
        public string Details { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
