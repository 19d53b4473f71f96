/*
 * SalaryType, keyed by int, uses ABP's generic EF Core repository on HRMSDbContext, unextended.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.SalaryTypes;

public class EfCoreSalaryTypeRepository : EfCoreRepository<HRMSDbContext, SalaryType, int>, ISalaryTypeRepository
{
    public EfCoreSalaryTypeRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
