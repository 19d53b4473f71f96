using AT.HRMS.Loan.SettlementInstallmentDetails;
using System;
using System.Collections.Generic;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Loan.SettlementInstallments
{
    /// <summary>
    /// Settlement of an employee's loans; each loan's share is a SettlementInstallmentDetail.
    /// </summary>
    public class SettlementInstallment : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int EmployeeId { get; set; }
        public string InvoiceNo { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
        public ICollection<SettlementInstallmentDetail> SettlementInstallmentDetails { get; set; }
    }
}
