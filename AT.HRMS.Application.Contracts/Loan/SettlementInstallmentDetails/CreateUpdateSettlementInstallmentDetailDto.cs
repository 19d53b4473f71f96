namespace AT.HRMS.Loan.SettlementInstallmentDetails
{
    /// <summary>
    /// Input for one detail line of an installment settlement.
    /// </summary>
    public class CreateUpdateSettlementInstallmentDetailDto
    {
        public int LoanApplicationId { get; set; }
        public decimal SettlementAmount { get; set; }
    }
}
