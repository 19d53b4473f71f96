/*
 * Tracks, per tenant, the amount due on a date and how much of it has been paid.
 */
using AT.HRMS.Loan.LoanApplications;
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Loan.LoanInstallments
{
    /// <summary>
    /// One scheduled repayment of a loan application.
    /// </summary>
    public class LoanInstallment : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        /// <summary>
        /// Foreign key behind the LoanApplication navigation by EF Core's naming convention.
        /// </summary>
        public int LoanApplicationId { get; set; }
        public decimal Amount { get; set; }
        [DataType(DataType.Date)]
        public DateTime Date { get; set; }
        public bool IsPaid { get; set; }
        /// <summary>
        /// Sum paid against this installment, held apart from Amount.
        /// </summary>
        public decimal PaidInstallment { get; set; }
        public Guid? TenantId { get; set; }
        public LoanApplication LoanApplication { get; set; }
    }
}
