/*
 * Implements IEmployeeCurrentInfoRepository with ABP's EF Core repository over HRMSDbContext; the
 * constructor only hands the context to the base.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Employee.CurrentInfo;

public class EfCoreEmployeeCurrentInfoRepository : EfCoreRepository<HRMSDbContext, EmployeeCurrentInfo, int>, IEmployeeCurrentInfoRepository
{
    public EfCoreEmployeeCurrentInfoRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
