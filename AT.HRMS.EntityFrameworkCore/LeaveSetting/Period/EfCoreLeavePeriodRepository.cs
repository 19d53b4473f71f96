/*
 * Serves LeavePeriod rows by int key through ABP's generic EF Core repository on HRMSDbContext,
 * unextended.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.LeaveSetting.Period;

public class EfCoreLeavePeriodRepository : EfCoreRepository<HRMSDbContext, LeavePeriod, int>, ILeavePeriodRepository
{
    public EfCoreLeavePeriodRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
