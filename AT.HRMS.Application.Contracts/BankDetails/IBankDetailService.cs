using Volo.Abp.Application.Services;

namespace AT.HRMS.BankDetails
{
    /// <summary>
    /// Application service over bank accounts.
    /// </summary>
    public interface IBankDetailService : IApplicationService
    {
    }
}
