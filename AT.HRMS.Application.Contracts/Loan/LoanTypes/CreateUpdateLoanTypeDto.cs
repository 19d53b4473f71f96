namespace AT.HRMS.Loan.LoanTypes
{
    /// <summary>
    /// Input for creating or updating a loan type.
    /// </summary>
    public class CreateUpdateLoanTypeDto
    {
        public string Name { get; set; } = string.Empty;
    }
}
