/*
 * Implements IEmployeeBenifitRepository on ABP's EF Core repository over HRMSDbContext, with no
 * members beyond the inherited ones.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Employee.Benifits;

public class EfCoreEmployeeBenifitRepository : EfCoreRepository<HRMSDbContext, EmployeeBenifit, int>, IEmployeeBenifitRepository
{
    public EfCoreEmployeeBenifitRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
