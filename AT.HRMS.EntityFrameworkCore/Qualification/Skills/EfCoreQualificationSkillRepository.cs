/*
 * QualificationSkill's repository: ABP's generic EF Core repository over HRMSDbContext with an int
 * key, adding no members.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Qualification.Skills;

public class EfCoreQualificationSkillRepository : EfCoreRepository<HRMSDbContext, QualificationSkill, int>, IQualificationSkillRepository
{
    public EfCoreQualificationSkillRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
