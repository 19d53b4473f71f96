using Volo.Abp.Application.Services;

namespace AT.HRMS.LeaveSetting.DayStatus
{
    /// <summary>
    /// Day statuses that working days point to.
    /// </summary>
    public interface ILeaveDayStatusService : IApplicationService
    {
    }
}
