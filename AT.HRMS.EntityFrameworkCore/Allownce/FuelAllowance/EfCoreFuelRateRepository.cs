/*
 * Implements IFuelRateRepository with ABP's EF Core repository over HRMSDbContext, adding nothing
 * to the inherited operations.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Allownce.FuelAllowance;

public class EfCoreFuelRateRepository : EfCoreRepository<HRMSDbContext, FuelRate, int>, IFuelRateRepository
{
    public EfCoreFuelRateRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
