using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Organization.ChartOfAccounts
{
    /// <summary>
    /// Repository of chart of accounts entries.
    /// </summary>
    public interface IChartOfAccountRepository : IRepository<ChartOfAccount, int>
    {
    }
}
