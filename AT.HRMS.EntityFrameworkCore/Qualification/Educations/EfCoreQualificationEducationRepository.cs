/*
 * Gives the QualificationEducation entity, keyed by int, ABP's generic EF Core repository over
 * HRMSDbContext, with nothing added.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Qualification.Educations;

public class EfCoreQualificationEducationRepository : EfCoreRepository<HRMSDbContext, QualificationEducation, int>, IQualificationEducationRepository
{
    public EfCoreQualificationEducationRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
