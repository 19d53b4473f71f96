/*
 * Stores an employee's leave request: subject, leave type, request date, date range, a TotalLeave
 * count and an invoice number, scoped to a tenant.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.LeaveSetting.Application
{
    public class LeaveApplication : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(200)]
        public string Subject { get; set; } = string.Empty;
        public int? EmployeeId { get; set; }
        public int LeaveTypeId { get; set; }
        public DateTime RequestDate { get; set; }
        /// <summary>
        /// TotalLeave is stored as given and is not derived here from FromDate and ToDate.
        /// </summary>
        public int TotalLeave { get; set; }
        [StringLength(200)]
        public string Details { get; set; } = string.Empty;
        [DataType(DataType.Date)]
        public DateTime FromDate { get; set; }
        [DataType(DataType.Date)]
        public DateTime ToDate { get; set; }
        public string InvoiceNumber { get; set; } = string.Empty;
        /// <summary>
        /// leaveStatusId is not persisted, so it reads as 0 after loading unless code sets it.
        /// </summary>
        [NotMapped]
        public int leaveStatusId { get; set; }
        public Guid? TenantId { get; set; }
    }
}
