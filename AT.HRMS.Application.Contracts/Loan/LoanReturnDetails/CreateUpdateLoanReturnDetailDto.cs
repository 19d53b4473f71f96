namespace AT.HRMS.Loan.LoanReturnDetails
{
    /// <summary>
    /// Input for one detail line of a loan return.
    /// </summary>
    public class CreateUpdateLoanReturnDetailDto
    {
        public int LoanApplicationId { get; set; }
        public decimal TotalLoanAmount { get; set; }
        public decimal OutstandingAmount { get; set; }
        public decimal ReturnAmount { get; set; }
    }
}
