using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.LeaveSetting.Status
{
    /// <summary>
    /// Repository of leave statuses.
    /// </summary>
    public interface ILeaveStatusRepository : IRepository<LeaveStatus, int>
    {
    }
}
