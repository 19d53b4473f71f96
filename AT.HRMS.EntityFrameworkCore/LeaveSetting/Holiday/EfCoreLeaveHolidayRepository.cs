/*
 * Serves LeaveHoliday rows by int key through ABP's generic EF Core repository on HRMSDbContext,
 * unextended.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.LeaveSetting.Holiday;

public class EfCoreLeaveHolidayRepository : EfCoreRepository<HRMSDbContext, LeaveHoliday, int>, ILeaveHolidayRepository
{
    public EfCoreLeaveHolidayRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
