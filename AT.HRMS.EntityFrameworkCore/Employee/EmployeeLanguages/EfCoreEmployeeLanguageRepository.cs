/*
 * Gives EmployeeLanguage rows, keyed by int, the generic EF Core repository operations over
 * HRMSDbContext, adding no queries.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Employee.EmployeeLanguages;

public class EfCoreEmployeeLanguageRepository : EfCoreRepository<HRMSDbContext, EmployeeLanguage, int>, IEmployeeLanguageRepository
{
    public EfCoreEmployeeLanguageRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
