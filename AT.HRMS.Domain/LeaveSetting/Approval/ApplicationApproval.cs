/*
 * Records one status entry on a leave application, linking LeaveApplicationId to a LeaveStatusId
 * with a date; nothing here limits an application to one row.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.LeaveSetting.Approval
{
    public class ApplicationApproval : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int LeaveApplicationId { get; set; }
        public int LeaveStatusId { get; set; }
        public DateTime ApprovedDate { get; set; }
        public Guid? TenantId { get; set; }
    }
}
