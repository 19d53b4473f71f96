namespace AT.HRMS.Loan.LoanApproves
{
    /// <summary>
    /// Input for creating or updating an approved loan record.
    /// </summary>
    public class CreateUpdateLoanApprovedDto
    {
        public string Name { get; set; } = string.Empty;
    }
}
