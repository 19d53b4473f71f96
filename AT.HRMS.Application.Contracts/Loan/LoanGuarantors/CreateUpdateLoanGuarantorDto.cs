namespace AT.HRMS.Loan.LoanGuarantors
{
    /// <summary>
    /// Input for creating or updating a loan guarantor.
    /// </summary>
    public class CreateUpdateLoanGuarantorDto
    {
        public int LoanApplicationId { get; set; }
        public int GuarantorEmployeeId { get; set; }
    }
}
