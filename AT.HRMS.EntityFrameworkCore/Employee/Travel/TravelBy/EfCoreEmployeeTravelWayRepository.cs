/*
 * Gives EmployeeTravelWay rows, keyed by int, the generic EF Core repository operations over
 * HRMSDbContext, adding no queries.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Employee.Travel.TravelBy;

public class EfCoreEmployeeTravelWayRepository : EfCoreRepository<HRMSDbContext, EmployeeTravelWay, int>, IEmployeeTravelWayRepository
{
    public EfCoreEmployeeTravelWayRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
