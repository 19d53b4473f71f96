/*
 * A tenant-scoped lookup of allowance kinds, holding a name of at most 50 characters and optional
 * details of at most 150.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Allownce.AllowanceTypes
{
    public class AllowanceType : FullAuditedAggregateRoot<int>, IMultiTenant
    {

        [StringLength(50)]
        public string Name { get; set; } = string.Empty;

        [StringLength(150)]
        public string Details { get; set; }

        public Guid? TenantId { get; set; }
    }
}
