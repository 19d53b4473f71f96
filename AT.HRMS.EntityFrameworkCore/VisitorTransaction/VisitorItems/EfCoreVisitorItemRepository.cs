/*
 * VisitorItem's repository is ABP's generic EF Core one over HRMSDbContext, int-keyed, with
 * nothing added.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.VisitorTransaction.VisitorItems;

public class EfCoreVisitorItemRepository : EfCoreRepository<HRMSDbContext, VisitorItem, int>, IVisitorItemRepository
{
    public EfCoreVisitorItemRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
