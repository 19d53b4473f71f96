using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Organization.ChartOfAccounts.AccountTypes
{
    /// <summary>
    /// Account type as returned to clients.
    /// </summary>
    public class AccountTypeDto : EntityDto<int>
    {
        public string? AccountTypeName { get; set; }
    }
}
