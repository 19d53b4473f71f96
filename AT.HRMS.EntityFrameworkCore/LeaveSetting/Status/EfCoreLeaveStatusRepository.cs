/*
 * Serves LeaveStatus rows by int key through ABP's generic EF Core repository on HRMSDbContext,
 * unextended.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.LeaveSetting.Status;

public class EfCoreLeaveStatusRepository : EfCoreRepository<HRMSDbContext, LeaveStatus, int>, ILeaveStatusRepository
{
    public EfCoreLeaveStatusRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
