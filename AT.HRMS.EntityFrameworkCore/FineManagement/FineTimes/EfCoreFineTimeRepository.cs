/*
 * Serves FineTime rows by int key through ABP's generic EF Core repository on HRMSDbContext.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.FineManagement.FineTimes;

public class EfCoreFineTimeRepository : EfCoreRepository<HRMSDbContext, FineTime, int>, IFineTimeRepository
{
    public EfCoreFineTimeRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
