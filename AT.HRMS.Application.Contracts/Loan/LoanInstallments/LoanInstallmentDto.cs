using System;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Loan.LoanInstallments
{
    /// <summary>
    /// A loan installment with its loan's invoice number and loan totals.
    /// </summary>
    public class LoanInstallmentDto : EntityDto<int>
    {
        public int LoanApplicationId { get; set; }
        public decimal Amount { get; set; }
        public DateTime Date { get; set; }
        public bool IsPaid { get; set; }
        public decimal PaidInstallment { get; set; }
        public string InvoiceNo { get; set; } = string.Empty;
        public decimal TotalLoanAmount { get; set; }
        public decimal OutstandingLoanAmount { get; set; }
    }
}
