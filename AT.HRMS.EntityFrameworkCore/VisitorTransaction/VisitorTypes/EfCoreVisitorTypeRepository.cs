/*
 * Serves VisitorType, keyed by int, through ABP's generic EF Core repository over HRMSDbContext,
 * adding nothing.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.VisitorTransaction.VisitorTypes;

public class EfCoreVisitorTypeRepository : EfCoreRepository<HRMSDbContext, VisitorType, int>, IVisitorTypeRepository
{
    public EfCoreVisitorTypeRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
