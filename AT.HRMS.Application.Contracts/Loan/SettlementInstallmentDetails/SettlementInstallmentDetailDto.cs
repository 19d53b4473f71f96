using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Loan.SettlementInstallmentDetails
{
    /// <summary>
    /// Amount of a settlement applied to one loan, with that loan's details.
    /// </summary>
    public class SettlementInstallmentDetailDto : EntityDto<int>
    {
        public int SettlementInstallmentId { get; set; }
        public int LoanApplicationId { get; set; }
        public string InvoiceNumber { get; set; } = string.Empty;
        public string LoanPurpose { get; set; } = string.Empty;
        public int NumberOfInstallments { get; set; }
        public decimal LoanAmount { get; set; }
        public decimal InstallmentAmount { get; set; }
        public decimal SettlementAmount { get; set; }
    }
}
