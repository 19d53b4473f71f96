/*
 * Stores tenant accounts arranged as a tree through ParentAccountId, each typed by AccountTypeId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Organization.ChartOfAccounts
{
    /// <summary>
    /// Account in a tenant's chart of accounts; AccountNature holds an AccountNature value.
    /// </summary>
    public class ChartOfAccount : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(50)]
        public string AccountCode { get; set; } = string.Empty;
        [StringLength(100)]
        public string AccountName { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public int AccountTypeId { get; set; }
        /// <summary>
        /// Id of the parent account; non-nullable, so every row carries a value.
        /// </summary>
        public int ParentAccountId { get; set; }
        /// <summary>
        /// Any int fits here; only 0 and 1 have AccountNature constants.
        /// </summary>
        public int AccountNature { get; set; }
        public Guid? TenantId { get; set; }
    }
}
