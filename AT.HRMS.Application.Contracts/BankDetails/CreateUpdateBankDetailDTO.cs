namespace AT.HRMS.BankDetails
{
    /// <summary>
    /// Input for creating or editing a bank account.
    /// </summary>
    public class CreateUpdateBankDetailDTO
    {
        public int EmployeeId { get; set; }
        public int BankId { get; set; }
        public string? AccountNumber { get; set; }
        public string? AccountName { get; set; }
        public string? BranchName { get; set; }
    }
}
