/*
 * Defines a leave type per tenant: a name, optional detail up to 300 characters, an accrual flag,
 * a CarriedForwed flag and a TotalApprovals count.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.LeaveSetting.Type
{
    public class LeaveType : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
        [StringLength(300)]
        public string? Detail { get; set; }
        public bool AccruedFlag { get; set; }
        public bool CarriedForwed { get; set; }
        public int TotalApprovals { get; set; }
        public Guid? TenantId { get; set; }
    }
}
