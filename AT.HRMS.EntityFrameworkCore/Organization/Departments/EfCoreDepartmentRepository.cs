/*
 * Serves Department rows by int key through ABP's generic EF Core repository on HRMSDbContext,
 * unextended.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Organization.Departments;

public class EfCoreDepartmentRepository : EfCoreRepository<HRMSDbContext, Department, int>, IDepartmentRepository
{
    public EfCoreDepartmentRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
