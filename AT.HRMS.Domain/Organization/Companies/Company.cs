using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Organization.Companies
{
    /// <summary>
    /// Company owned by a tenant, with its code and company type.
    /// </summary>
    public class Company : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(50)]
        public string CompanyCode { get; set; } = string.Empty;
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
        public int CompanyTypeId { get; set; }
        public Guid? TenantId { get; set; }
    }
}
