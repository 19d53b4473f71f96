/*
 * Named salary type of up to 50 characters; as an ABP multi-tenant entity it is filtered by
 * TenantId, and a null TenantId marks a host row.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.SalaryTypes
{
    /// <summary>
    /// Salary type kept by a tenant.
    /// </summary>
    public class SalaryType : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
