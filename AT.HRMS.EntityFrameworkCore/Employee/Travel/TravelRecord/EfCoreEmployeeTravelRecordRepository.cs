/*
 * Gives EmployeeTravelRecord rows, keyed by int, the generic EF Core repository operations over
 * HRMSDbContext, with no queries of its own.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Employee.Travel.TravelRecord;

public class EfCoreEmployeeTravelRecordRepository : EfCoreRepository<HRMSDbContext, EmployeeTravelRecord, int>, IEmployeeTravelRecordRepository
{
    public EfCoreEmployeeTravelRecordRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
