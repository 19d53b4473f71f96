/*
 * Implements IMachineRepository with ABP's EF Core repository over HRMSDbContext, adding nothing
 * to the inherited operations.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.AttendanceMachine;

public class EfCoreMachineRepository : EfCoreRepository<HRMSDbContext, Machine, int>, IMachineRepository
{
    public EfCoreMachineRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
