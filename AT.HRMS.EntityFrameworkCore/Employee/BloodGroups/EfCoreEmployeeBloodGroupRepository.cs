/*
 * Implements IEmployeeBloodGroupRepository with ABP's EF Core repository over HRMSDbContext; the
 * constructor only hands the context to the base.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Employee.BloodGroups;

public class EfCoreEmployeeBloodGroupRepository : EfCoreRepository<HRMSDbContext, EmployeeBloodGroup, int>, IEmployeeBloodGroupRepository
{
    public EfCoreEmployeeBloodGroupRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
