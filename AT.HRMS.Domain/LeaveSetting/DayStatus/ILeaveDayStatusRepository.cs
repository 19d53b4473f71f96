using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.LeaveSetting.DayStatus
{
    /// <summary>
    /// Repository of leave day statuses.
    /// </summary>
    public interface ILeaveDayStatusRepository : IRepository<LeaveDayStatus, int>
    {
    }
}
