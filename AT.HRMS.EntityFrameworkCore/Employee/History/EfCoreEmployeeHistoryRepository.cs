/*
 * Serves EmployeeHistory rows by int key through ABP's generic EF Core repository on
 * HRMSDbContext, unextended.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Employee.History;

public class EfCoreEmployeeHistoryRepository : EfCoreRepository<HRMSDbContext, EmployeeHistory, int>, IEmployeeHistoryRepository
{
    public EfCoreEmployeeHistoryRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
