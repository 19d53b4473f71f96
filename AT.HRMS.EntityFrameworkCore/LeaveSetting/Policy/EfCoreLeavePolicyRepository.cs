/*
 * Serves LeavePolicy rows by int key through ABP's generic EF Core repository on HRMSDbContext,
 * unextended.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.LeaveSetting.Policy;

public class EfCoreLeavePolicyRepository : EfCoreRepository<HRMSDbContext, LeavePolicy, int>, ILeavePolicyRepository
{
    public EfCoreLeavePolicyRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
