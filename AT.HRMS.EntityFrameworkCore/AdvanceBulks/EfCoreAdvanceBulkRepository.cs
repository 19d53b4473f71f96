/*
 * Implements IAdvanceBulkRepository with ABP's EF Core repository over HRMSDbContext, adding
 * nothing to the inherited operations.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.AdvanceBulks;

public class EfCoreAdvanceBulkRepository : EfCoreRepository<HRMSDbContext, AdvanceBulk, int>, IAdvanceBulkRepository
{
    public EfCoreAdvanceBulkRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
