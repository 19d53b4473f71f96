using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Loan.LoanApproves
{
    /// <summary>
    /// Approved loan record, kept through plain CRUD.
    /// </summary>
    public class LoanApproved : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
