/*
 * Named day statuses, kept per tenant with ABP auditing and soft delete; working days refer to
 * them through LeaveDayStatusId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.LeaveSetting.DayStatus
{
    public class LeaveDayStatus : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
