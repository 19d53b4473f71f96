/*
 * Serves OffdayWork rows by int key through ABP's generic EF Core repository on HRMSDbContext,
 * unextended.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.OverTime.OffdayWorks;

public class EfCoreOffdayWorkRepository : EfCoreRepository<HRMSDbContext, OffdayWork, int>, IOffdayWorkRepository
{
    public EfCoreOffdayWorkRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
