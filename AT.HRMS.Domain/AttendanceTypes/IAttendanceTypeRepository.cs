/*
 * Declares the attendance type repository with only generic inherited CRUD.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.AttendanceTypes
{
    public interface IAttendanceTypeRepository : IRepository<AttendanceType, int>
    {
    }
}
