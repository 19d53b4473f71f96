/*
 * Implements ICityRepository with ABP's EF Core repository over HRMSDbContext, adding no
 * operations of its own.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Cities;

public class EfCoreCityRepository : EfCoreRepository<HRMSDbContext, City, int>, ICityRepository
{
    public EfCoreCityRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
