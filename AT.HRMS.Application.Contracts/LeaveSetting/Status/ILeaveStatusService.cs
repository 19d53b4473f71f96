using Volo.Abp.Application.Services;

namespace AT.HRMS.LeaveSetting.Status
{
    /// <summary>
    /// Statuses given to leave applications.
    /// </summary>
    public interface ILeaveStatusService : IApplicationService
    {
    }
}
