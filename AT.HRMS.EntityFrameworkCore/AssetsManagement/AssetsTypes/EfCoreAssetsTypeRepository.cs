/*
 * Implements IAssetsTypeRepository on ABP's EF Core repository over HRMSDbContext, with no members
 * beyond the inherited ones.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.AssetsManagement.AssetsTypes;

public class EfCoreAssetsTypeRepository : EfCoreRepository<HRMSDbContext, AssetsType, int>, IAssetsTypeRepository
{
    public EfCoreAssetsTypeRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
