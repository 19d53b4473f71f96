using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Loan.LoanReturnDetails
{
    /// <summary>
    /// Part of a loan return against one loan, with that loan's details.
    /// </summary>
    public class LoanReturnDetailDto : EntityDto<int>
    {
        public int LoanReturnId { get; set; }
        public int LoanApplicationId { get; set; }
        public string InvoiceNo { get; set; } = string.Empty;
        public string LoanPurpose { get; set; } = string.Empty;
        public int NumberOfInstallments { get; set; }
        public decimal TotalLoanAmount { get; set; }
        public decimal OutstandingAmount { get; set; }
        public decimal InstallmentAmount { get; set; }
        public decimal ReturnAmount { get; set; }
    }
}
