/*
 * Serves EmployeeSkill rows by int key through ABP's generic EF Core repository on HRMSDbContext,
 * unextended.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Employee.Skills;

public class EfCoreEmployeeSkillRepository : EfCoreRepository<HRMSDbContext, EmployeeSkill, int>, IEmployeeSkillRepository
{
    public EfCoreEmployeeSkillRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
