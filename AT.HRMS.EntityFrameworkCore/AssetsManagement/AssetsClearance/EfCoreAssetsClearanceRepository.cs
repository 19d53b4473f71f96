/*
 * Implements IAssetsClearanceRepository with ABP's EF Core repository over HRMSDbContext; the
 * constructor only hands the context to the base.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.AssetsManagement.AssetsClearance;

public class EfCoreAssetsClearanceRepository : EfCoreRepository<HRMSDbContext, AssetsClearance, int>, IAssetsClearanceRepository
{
    public EfCoreAssetsClearanceRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
