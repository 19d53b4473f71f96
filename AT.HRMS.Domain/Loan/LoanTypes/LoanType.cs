/*
 * Holds an audited, soft-deletable loan type name per tenant.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Loan.LoanTypes
{
    /// <summary>
    /// Named kind of loan.
    /// </summary>
    public class LoanType : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        /// <summary>
        /// Up to 100 characters; empty by default.
        /// </summary>
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// Null for host rows.
        /// </summary>
        public Guid? TenantId { get; set; }
    }
}
