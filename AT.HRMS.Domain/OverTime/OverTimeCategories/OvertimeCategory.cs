/*
 * Tenant-scoped, soft-deletable lookup row that holds only a category name of up to 50 characters;
 * ABP filters it by TenantId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.OverTime.OverTimeCategories
{
    /// <summary>
    /// Lookup of overtime categories per tenant.
    /// </summary>
    public class OvertimeCategory : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
