using System;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Organization.BranchInformation.Branches
{
    /// <summary>
    /// Office or site of a company, with its generated branch code.
    /// </summary>
    public class Branch : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public string BranchCode { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
