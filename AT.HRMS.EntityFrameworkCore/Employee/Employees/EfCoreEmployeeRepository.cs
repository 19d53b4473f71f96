/*
 * Serves Employee rows by int key through ABP's generic EF Core repository on HRMSDbContext.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Employee.Employees;

public class EfCoreEmployeeRepository : EfCoreRepository<HRMSDbContext, Employee, int>, IEmployeeRepository
{
    public EfCoreEmployeeRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
