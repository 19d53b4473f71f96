/*
 * Serves Shift rows by int key through ABP's generic EF Core repository on HRMSDbContext.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Organization.Shifts;

public class EfCoreShiftRepository : EfCoreRepository<HRMSDbContext, Shift, int>, IShiftRepository
{
    public EfCoreShiftRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
