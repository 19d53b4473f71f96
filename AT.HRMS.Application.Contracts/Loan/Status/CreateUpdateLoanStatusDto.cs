namespace AT.HRMS.Loan.Status
{
    /// <summary>
    /// Input for creating or updating a loan status.
    /// </summary>
    public class CreateUpdateLoanStatusDto
    {
        public string Name { get; set; } = string.Empty;
    }
}
