namespace AT.HRMS.Organization.ChartOfAccounts.AccountTypes
{
    /// <summary>
    /// Input for creating or editing an account type.
    /// </summary>
    public class CreateUpdateAccountTypeDto
    {
        public string AccountTypeName { get; set; } = string.Empty;
    }
}
