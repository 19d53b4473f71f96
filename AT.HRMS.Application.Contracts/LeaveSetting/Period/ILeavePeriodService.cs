using Volo.Abp.Application.Services;

namespace AT.HRMS.LeaveSetting.Period
{
    /// <summary>
    /// Leave periods.
    /// </summary>
    public interface ILeavePeriodService : IApplicationService
    {
    }
}
