using System;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Loan.LoanReturnDetails
{
    /// <summary>
    /// Part of a loan return paid against one loan application.
    /// </summary>
    public class LoanReturnDetail : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int LoanReturnId { get; set; }
        public int LoanApplicationId { get; set; }
        public decimal TotalLoanAmount { get; set; }
        public decimal OutstandingAmount { get; set; }
        public decimal ReturnAmount { get; set; }
        public Guid? TenantId { get; set; }
    }
}
