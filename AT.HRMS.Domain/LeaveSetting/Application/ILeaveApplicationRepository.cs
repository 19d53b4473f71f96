using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.LeaveSetting.Application
{
    /// <summary>
    /// Repository of leave applications.
    /// </summary>
    public interface ILeaveApplicationRepository : IRepository<LeaveApplication, int>
    {
    }
}
