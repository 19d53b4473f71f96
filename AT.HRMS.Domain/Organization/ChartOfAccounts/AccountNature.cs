namespace AT.HRMS.Organization.ChartOfAccounts
{
    /// <summary>
    /// Values of ChartOfAccount.AccountNature: 0 for a transactional account, 1 for a group (header).
    /// </summary>
    public static class AccountNature
    {
        public const int Transectional = 0;
        public const int Header = 1;
    }
}
