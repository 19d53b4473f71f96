using System;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Loan.LoanGuarantors
{
    /// <summary>
    /// Person who stands surety for a loan application.
    /// </summary>
    public class LoanGuarantor : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int LoanApplicationId { get; set; }
        public int GuarantorEmployeeId { get; set; }
        public Guid? TenantId { get; set; }
    }
}
