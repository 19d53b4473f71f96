/*
 * Gives LeaveWorkingDay rows, keyed by int, the generic EF Core repository operations over
 * HRMSDbContext, adding no queries.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.LeaveSetting.WorkingDay;

public class EfCoreLeaveWorkingDayRepository : EfCoreRepository<HRMSDbContext, LeaveWorkingDay, int>, ILeaveWorkingDayRepository
{
    public EfCoreLeaveWorkingDayRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
