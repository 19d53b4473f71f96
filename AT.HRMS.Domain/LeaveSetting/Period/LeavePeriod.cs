/*
 * Defines a named leave period with from and to dates and a nullable active flag, so a period can
 * be marked active, inactive or left unset; rows are scoped per tenant.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.LeaveSetting.Period
{
    public class LeavePeriod : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
        [DataType(DataType.Date)]
        public DateTime FromDate { get; set; }
        [DataType(DataType.Date)]
        public DateTime ToDate { get; set; }
        public bool? IsActive { get; set; }
        public Guid? TenantId { get; set; }
    }
}
