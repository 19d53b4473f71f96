using Volo.Abp.Application.Services;

namespace AT.HRMS.Attendances
{
    /// <summary>
    /// Attendance records, device pulls and attendance sheets.
    /// </summary>
    public interface IAttendanceService : IApplicationService
    {
    }
}
