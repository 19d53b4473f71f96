using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Loan.Status
{
    /// <summary>
    /// Named status that loan approvals point to.
    /// </summary>
    public class LoanStatus : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
