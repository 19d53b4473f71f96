using Volo.Abp.Application.Services;

namespace AT.HRMS.LeaveSetting.Application
{
    /// <summary>
    /// Leave applications and their status changes.
    /// </summary>
    public interface ILeaveApplicationService : IApplicationService
    {
    }
}
