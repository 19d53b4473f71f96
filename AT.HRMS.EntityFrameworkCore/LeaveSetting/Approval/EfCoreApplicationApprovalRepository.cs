/*
 * Gives ApplicationApproval rows, keyed by int, the generic EF Core repository operations over
 * HRMSDbContext, adding no queries.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.LeaveSetting.Approval;

public class EfCoreApplicationApprovalRepository : EfCoreRepository<HRMSDbContext, ApplicationApproval, int>, IApplicationApprovalRepository
{
    public EfCoreApplicationApprovalRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
