/*
 * Implements IAllowanceTypeRepository on ABP's EF Core repository over HRMSDbContext, with no
 * members beyond the inherited ones.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Allownce.AllowanceTypes;

public class EfCoreAllowanceTypeRepository : EfCoreRepository<HRMSDbContext, AllowanceType, int>, IAllowanceTypeRepository
{
    public EfCoreAllowanceTypeRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
