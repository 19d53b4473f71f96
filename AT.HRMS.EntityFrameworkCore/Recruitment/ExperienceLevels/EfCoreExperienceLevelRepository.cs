/*
 * Serves ExperienceLevel, keyed by int, through ABP's generic EF Core repository on HRMSDbContext,
 * adding nothing.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Recruitment.ExperienceLevels;

public class EfCoreExperienceLevelRepository : EfCoreRepository<HRMSDbContext, ExperienceLevel, int>, IExperienceLevelRepository
{
    public EfCoreExperienceLevelRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
