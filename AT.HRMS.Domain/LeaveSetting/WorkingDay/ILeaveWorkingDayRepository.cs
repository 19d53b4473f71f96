using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.LeaveSetting.WorkingDay
{
    /// <summary>
    /// Repository of leave working days.
    /// </summary>
    public interface ILeaveWorkingDayRepository : IRepository<LeaveWorkingDay, int>
    {
    }
}
