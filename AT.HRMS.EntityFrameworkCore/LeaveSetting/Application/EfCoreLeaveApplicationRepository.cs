/*
 * Gives LeaveApplication rows, keyed by int, the generic EF Core repository operations over
 * HRMSDbContext, adding no queries.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.LeaveSetting.Application;

public class EfCoreLeaveApplicationRepository : EfCoreRepository<HRMSDbContext, LeaveApplication, int>, ILeaveApplicationRepository
{
    public EfCoreLeaveApplicationRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
