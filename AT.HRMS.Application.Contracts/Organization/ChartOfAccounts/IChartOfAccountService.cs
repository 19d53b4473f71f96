using Volo.Abp.Application.Services;

namespace AT.HRMS.Organization.ChartOfAccounts
{
    /// <summary>
    /// Application service over the chart of accounts.
    /// </summary>
    public interface IChartOfAccountService : IApplicationService
    {
    }
}
