/*
 * Declares the attendance repository; it relies solely on ABP's generic CRUD.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Attendances
{
    public interface IAttendanceRepository : IRepository<Attendance, int>
    {
    }
}
