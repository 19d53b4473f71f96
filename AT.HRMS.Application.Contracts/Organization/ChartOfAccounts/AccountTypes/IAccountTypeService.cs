using Volo.Abp.Application.Services;

namespace AT.HRMS.Organization.ChartOfAccounts.AccountTypes
{
    /// <summary>
    /// Application service over account types.
    /// </summary>
    public interface IAccountTypeService : IApplicationService
    {
    }
}
