/*
 * Serves LeaveType rows by int key through ABP's generic EF Core repository on HRMSDbContext.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.LeaveSetting.Type;

public class EfCoreLeaveTypeRepository : EfCoreRepository<HRMSDbContext, LeaveType, int>, ILeaveTypeRepository
{
    public EfCoreLeaveTypeRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
