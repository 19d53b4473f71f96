/*
 * Gives DepartmentClearances rows, keyed by int, the generic EF Core repository operations over
 * HRMSDbContext, adding no queries.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Employee.FinalSettlement;

public class EfCoreDepartmentClearanceRepository : EfCoreRepository<HRMSDbContext, DepartmentClearances, int>, IDepartmentClearanceRepository
{
    public EfCoreDepartmentClearanceRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
