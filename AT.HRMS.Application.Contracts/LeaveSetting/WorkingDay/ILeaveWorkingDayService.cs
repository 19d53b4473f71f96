using Volo.Abp.Application.Services;

namespace AT.HRMS.LeaveSetting.WorkingDay
{
    /// <summary>
    /// Weekdays and their day statuses.
    /// </summary>
    public interface ILeaveWorkingDayService : IApplicationService
    {
    }
}
