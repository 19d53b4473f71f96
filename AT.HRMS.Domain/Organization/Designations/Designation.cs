using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Organization.Designations
{
    /// <summary>
    /// Job designation of a tenant, with its type, parent designation and reporting designation.
    /// </summary>
    public class Designation : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
        public int DesignationTypeId { get; set; }
        public int ParentDesignationId { get; set; }
        public int ReportingTo { get; set; }
        public Guid? TenantId { get; set; }
    }
}
