/*
 * Implements IAssetsInventoryRepository with ABP's EF Core repository over HRMSDbContext; the
 * constructor only hands the context to the base.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.AssetsManagement.AssetsInventories;

public class EfCoreAssetsInventoryRepository : EfCoreRepository<HRMSDbContext, AssetsInventory, int>, IAssetsInventoryRepository
{
    public EfCoreAssetsInventoryRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
