using Volo.Abp.Application.Services;

namespace AT.HRMS.LeaveSetting.Holiday
{
    /// <summary>
    /// Holidays of leave periods.
    /// </summary>
    public interface ILeaveHolidayService : IApplicationService
    {
    }
}
