using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Organization.ChartOfAccounts
{
    /// <summary>
    /// Account as returned to clients, with the name of its parent account.
    /// </summary>
    public class ChartOfAccountDto : EntityDto<int>
    {
        public string? AccountCode { get; set; }
        public string? AccountName { get; set; }
        public string? Description { get; set; }
        public int AccountTypeId { get; set; }
        public int ParentAccountId { get; set; }
        public int AccountNature { get; set; }
        public string? ParentAccountName { get; set; }
    }
}
