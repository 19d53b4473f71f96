using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Organization.ChartOfAccounts.AccountTypes
{
    /// <summary>
    /// Type that groups a tenant's chart of accounts.
    /// </summary>
    public class AccountType : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(50)]
        public string AccountTypeName { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
