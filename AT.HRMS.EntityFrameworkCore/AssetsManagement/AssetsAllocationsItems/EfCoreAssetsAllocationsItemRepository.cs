/*
 * Implements IAssetsAllocationsItemRepository with ABP's EF Core repository over HRMSDbContext;
 * the constructor only hands the context to the base class.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.AssetsManagement.AssetsAllocationsItems;

public class EfCoreAssetsAllocationsItemRepository : EfCoreRepository<HRMSDbContext, AssetsAllocationsItem, int>, IAssetsAllocationsItemRepository
{
    public EfCoreAssetsAllocationsItemRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
