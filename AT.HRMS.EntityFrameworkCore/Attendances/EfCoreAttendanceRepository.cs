/*
 * Implements IAttendanceRepository with ABP's EF Core repository over HRMSDbContext, adding
 * nothing to the inherited operations.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Attendances;

public class EfCoreAttendanceRepository : EfCoreRepository<HRMSDbContext, Attendance, int>, IAttendanceRepository
{
    public EfCoreAttendanceRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
