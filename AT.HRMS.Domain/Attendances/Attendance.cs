/*
 * Stores attendance rows per tenant with audit fields and soft delete, tying each row to an
 * employee through a foreign key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Attendances
{
    /// <summary>
    /// One punch record of an employee for a date, from a device or entered by hand.
    /// </summary>
    public class Attendance : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        /// <summary>
        /// Key of the employee; the Employee navigation below is bound to it.
        /// </summary>
        public int Employeeid { get; set; }
        public DateOnly transationDate { get; set; }
        /// <summary>
        /// Time of day only; the day comes from transationDate.
        /// </summary>
        public TimeOnly TimeIn { get; set; }
        public TimeOnly TimeOut { get; set; }
        public int AttendanceTypeId { get; set; }
        public int AttendanceStatusId { get; set; }
        public int MachineNo { get; set; }
        /// <summary>
        /// Whole minutes, stored as given; nothing here computes them.
        /// </summary>
        public int OverTimeMinutes { get; set; }
        [StringLength(256)]
        public string Remarks { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
        [ForeignKey(nameof(Employeeid))]
        public AT.HRMS.Employee.Employees.Employee Employee { get; set; }
    }
}
