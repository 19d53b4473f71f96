/*
 * Tenant-scoped, soft-deletable visit record that names the visitor and gives the visitor type and
 * the employee and department visited by int id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.VisitorTransaction.VisitorTransactions
{
    /// <summary>
    /// One visit to an employee and department, with its arrival and departure times.
    /// </summary>
    public class VisitorTransaction : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(256)]
        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// These text fields may be null, unlike Name.
        /// </summary>
        [StringLength(15)]
        public string? CNIC { get; set; }
        [StringLength(50)]
        public string? Contact { get; set; }
        [StringLength(1024)]
        public string? Purpose { get; set; }
        public int VisitorTypeId { get; set; }
        public int VisitToEmployeeId { get; set; }
        public int VisitToDepartmentId { get; set; }
        /// <summary>
        /// Both nullable, so a visit can be stored before its arrival or departure time is filled
        /// in.
        /// </summary>
        public DateTime? ArrivalTime { get; set; }
        public DateTime? DepartureTime { get; set; }
        public Guid? TenantId { get; set; }
    }
}
