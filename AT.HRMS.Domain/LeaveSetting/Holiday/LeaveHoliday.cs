/*
 * Stores a named holiday on a given date within the leave period given by LeavePeriodId, with an
 * optional color code string, scoped to a tenant.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.LeaveSetting.Holiday
{
    public class LeaveHoliday : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(200)]
        public string Name { get; set; } = string.Empty;
        [DataType(DataType.Date)]
        public DateTime HolidayDate { get; set; }
        public int LeavePeriodId { get; set; }
        public string? ColorCode { get; set; }
        public Guid? TenantId { get; set; }
    }
}
