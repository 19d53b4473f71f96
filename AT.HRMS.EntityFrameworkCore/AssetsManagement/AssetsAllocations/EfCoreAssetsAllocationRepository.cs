/*
 * Implements IAssetsAllocationRepository with ABP's EF Core repository over HRMSDbContext; the
 * constructor only hands the context to the base.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.AssetsManagement.AssetsAllocations;

public class EfCoreAssetsAllocationRepository : EfCoreRepository<HRMSDbContext, AssetsAllocation, int>, IAssetsAllocationRepository
{
    public EfCoreAssetsAllocationRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
