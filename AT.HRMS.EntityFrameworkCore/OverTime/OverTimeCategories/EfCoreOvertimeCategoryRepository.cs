/*
 * Gives OvertimeCategory rows, keyed by int, the generic EF Core repository operations over
 * HRMSDbContext, adding no queries.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.OverTime.OverTimeCategories;

public class EfCoreOvertimeCategoryRepository : EfCoreRepository<HRMSDbContext, OvertimeCategory, int>, IOvertimeCategoryRepository
{
    public EfCoreOvertimeCategoryRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
