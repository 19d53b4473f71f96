using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Organization.ChartOfAccounts.AccountTypes
{
    /// <summary>
    /// Repository of account types.
    /// </summary>
    public interface IAccountTypeRepository : IRepository<AccountType, int>
    {
    }
}
