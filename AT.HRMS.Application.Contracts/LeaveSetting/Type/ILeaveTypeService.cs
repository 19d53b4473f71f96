using Volo.Abp.Application.Services;

namespace AT.HRMS.LeaveSetting.Type
{
    /// <summary>
    /// Leave types.
    /// </summary>
    public interface ILeaveTypeService : IApplicationService
    {
    }
}
