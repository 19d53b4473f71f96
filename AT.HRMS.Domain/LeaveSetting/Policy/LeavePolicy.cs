/*
 * Sets leave rules for one leave type in one department: monthly and yearly allowed counts, an
 * accrual flag and a RequiredApprovals count. Every rule is a plain int or bool with no bounds
 * checked here.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.LeaveSetting.Policy
{
    public class LeavePolicy : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(150)]
        public string Name { get; set; } = string.Empty;
        public int LeaveTypeId { get; set; }
        public int DepartmentId { get; set; }
        public int MonthlyAllowedLeave { get; set; }
        public int YearlyAllowedLeave { get; set; }
        public bool AccruedFlag { get; set; }
        public int RequiredApprovals { get; set; }
        public Guid? TenantId { get; set; }
    }
}
