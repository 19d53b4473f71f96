/*
 * Implements IAllowanceItemRepository on ABP's EF Core repository over HRMSDbContext, with no
 * members beyond the inherited ones.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Allownce.AllowanceItems;

public class EfCoreAllowanceItemRepository : EfCoreRepository<HRMSDbContext, AllowanceItem, int>, IAllowanceItemRepository
{
    public EfCoreAllowanceItemRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
