using System;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Loan.SettlementInstallmentDetails
{
    /// <summary>
    /// Amount of a settlement applied to one loan application.
    /// </summary>
    public class SettlementInstallmentDetail : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int SettlementInstallmentId { get; set; }
        public int LoanApplicationId { get; set; }
        public decimal SettlementAmount { get; set; }
        public Guid? TenantId { get; set; }
    }
}
