/*
 * Experience, keyed by int, gets ABP's generic EF Core repository on HRMSDbContext and nothing
 * more.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Recruitment.Candidates.Experiences;

public class EfCoreExperienceRepository : EfCoreRepository<HRMSDbContext, Experience, int>, IExperienceRepository
{
    public EfCoreExperienceRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
