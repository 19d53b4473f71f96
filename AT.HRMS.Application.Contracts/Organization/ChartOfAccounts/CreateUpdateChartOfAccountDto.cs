/*
 * Holds input for an account; every string starts empty, not null.
 */
namespace AT.HRMS.Organization.ChartOfAccounts
{
    /// <summary>
    /// Input for creating or editing an account.
    /// </summary>
    public class CreateUpdateChartOfAccountDto
    {
        public string AccountCode { get; set; } = string.Empty;
        public string AccountName { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public int AccountTypeId { get; set; }
        /// <summary>
        /// A plain int, so an unset parent arrives as 0, as AccountTypeId and AccountNature do.
        /// </summary>
        public int ParentAccountId { get; set; }
        public int AccountNature { get; set; }
    }
}
