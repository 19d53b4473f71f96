using Volo.Abp.Application.Services;

namespace AT.HRMS.Allownce.FuelAllowance
{
    /// <summary>
    /// Create, read, update and delete of fuel rates.
    /// </summary>
    public interface IFuelRateService : IApplicationService
    {
    }
}
