/*
 * EducationLevel, keyed by int, is stored through ABP's generic EF Core repository over
 * HRMSDbContext, unextended.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Recruitment.EducationLevels;

public class EfCoreEducationLevelRepository : EfCoreRepository<HRMSDbContext, EducationLevel, int>, IEducationLevelRepository
{
    public EfCoreEducationLevelRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
