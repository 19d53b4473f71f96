/*
 * Serves LeaveDayStatus rows by int key through ABP's generic EF Core repository on HRMSDbContext,
 * unextended.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.LeaveSetting.DayStatus;

public class EfCoreLeaveDayStatusRepository : EfCoreRepository<HRMSDbContext, LeaveDayStatus, int>, ILeaveDayStatusRepository
{
    public EfCoreLeaveDayStatusRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
