/*
 * Implements IAttendanceTypeRepository on ABP's EF Core repository over HRMSDbContext, with no
 * members beyond the inherited ones.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.AttendanceTypes;

public class EfCoreAttendanceTypeRepository : EfCoreRepository<HRMSDbContext, AttendanceType, int>, IAttendanceTypeRepository
{
    public EfCoreAttendanceTypeRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
