/*
 * Implements IEmployeeDepandentRepository with ABP's EF Core repository over HRMSDbContext; the
 * constructor only hands the context to the base.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Employee.Depandents;

public class EfCoreEmployeeDepandentRepository : EfCoreRepository<HRMSDbContext, EmployeeDepandent, int>, IEmployeeDepandentRepository
{
    public EfCoreEmployeeDepandentRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
