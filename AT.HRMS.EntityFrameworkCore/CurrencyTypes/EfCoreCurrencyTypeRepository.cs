/*
 * Implements ICurrencyTypeRepository on ABP's EF Core repository over HRMSDbContext, with no
 * members beyond the inherited ones.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.CurrencyTypes;

public class EfCoreCurrencyTypeRepository : EfCoreRepository<HRMSDbContext, CurrencyType, int>, ICurrencyTypeRepository
{
    public EfCoreCurrencyTypeRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
