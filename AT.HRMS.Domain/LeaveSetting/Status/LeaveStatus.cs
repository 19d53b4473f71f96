/*
 * Named leave statuses, kept per tenant with ABP auditing and soft delete; leave approvals refer
 * to them through LeaveStatusId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Auditing;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.LeaveSetting.Status
{
    public class LeaveStatus : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
