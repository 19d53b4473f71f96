/*
 * Declares the attendance status repository; all members come from ABP's IRepository.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.AttendanceStatusess
{
    public interface IAttendanceStatusRepository : IRepository<AttendanceStatus, int>
    {
    }
}
