using Volo.Abp.Application.Services;

namespace AT.HRMS.AttendanceStatusess
{
    /// <summary>
    /// Create, read, update and delete of attendance statuses.
    /// </summary>
    public interface IAttendanceStatusService : IApplicationService
    {
    }
}
