/*
 * Serves Branch rows by int key through ABP's generic EF Core repository on HRMSDbContext,
 * unextended.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Organization.BranchInformation.Branches;

public class EfCoreBranchRepository : EfCoreRepository<HRMSDbContext, Branch, int>, IBranchRepository
{
    public EfCoreBranchRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
