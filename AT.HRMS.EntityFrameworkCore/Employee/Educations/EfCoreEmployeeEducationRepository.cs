/*
 * Implements IEmployeeEducationRepository with ABP's EF Core repository over HRMSDbContext; the
 * constructor only hands the context to the base.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Employee.Educations;

public class EfCoreEmployeeEducationRepository : EfCoreRepository<HRMSDbContext, EmployeeEducation, int>, IEmployeeEducationRepository
{
    public EfCoreEmployeeEducationRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
