using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.LeaveSetting.Type
{
    /// <summary>
    /// Repository of leave types.
    /// </summary>
    public interface ILeaveTypeRepository : IRepository<LeaveType, int>
    {
    }
}
