namespace AT.HRMS.Employee.Benifits
{
    /// <summary>
    /// Input for creating or updating an employee benefit; any bank field given creates a new bank detail for it.
    /// </summary>
    public class CreateUpdateEmployeeBenifitDto
    {
        public int EmployeeId { get; set; }
        public int? BankDetailId { get; set; }
        public decimal SocialSecurity { get; set; }
        public decimal ProvidentFund { get; set; }
        public int? BankId { get; set; }
        public string? AccountNumber { get; set; }
        public string? AccountName { get; set; }
        public string? BranchName { get; set; }
    }
}
