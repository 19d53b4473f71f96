/*
 * Gives EmploymentType rows, keyed by int, the generic EF Core repository operations over
 * HRMSDbContext, adding no queries.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Employee.EmploymentTypes;

public class EfCoreEmploymentTypeRepository : EfCoreRepository<HRMSDbContext, EmploymentType, int>, IEmploymentTypeRepository
{
    public EfCoreEmploymentTypeRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
