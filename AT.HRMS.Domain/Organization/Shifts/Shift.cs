using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Organization.Shifts
{
    /// <summary>
    /// Work shift of a tenant with its check-in and check-out times and total hours.
    /// </summary>
    public class Shift : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
        public TimeSpan CheckInTime { get; set; }
        public TimeSpan CheckOutTime { get; set; }
        public decimal TotalWorkingHourse { get; set; }
        public Guid? TenantId { get; set; }
    }
}
