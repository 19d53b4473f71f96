/*
 * Implements IAttendanceStatusRepository with ABP's EF Core repository over HRMSDbContext; the
 * constructor only hands the context to the base.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.AttendanceStatusess;

public class EfCoreAttendanceStatusRepository : EfCoreRepository<HRMSDbContext, AttendanceStatus, int>, IAttendanceStatusRepository
{
    public EfCoreAttendanceStatusRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
