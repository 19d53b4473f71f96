/*
 * Names a working day setting and links it by LeaveDayStatusId to a LeaveDayStatus row; rows are
 * scoped to a tenant and audited by the ABP base.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.LeaveSetting.WorkingDay
{
    public class LeaveWorkingDay : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
        public int LeaveDayStatusId { get; set; }
        public Guid? TenantId { get; set; }
    }
}
