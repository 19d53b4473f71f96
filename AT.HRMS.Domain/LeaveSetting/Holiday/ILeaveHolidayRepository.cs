using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.LeaveSetting.Holiday
{
    /// <summary>
    /// Repository of leave holidays.
    /// </summary>
    public interface ILeaveHolidayRepository : IRepository<LeaveHoliday, int>
    {
    }
}
