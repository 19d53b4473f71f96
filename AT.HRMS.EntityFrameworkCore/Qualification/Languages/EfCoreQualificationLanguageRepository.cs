/*
 * Backs QualificationLanguage, int-keyed, with ABP's stock EF Core repository on HRMSDbContext;
 * the constructor only forwards the context.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Qualification.Languages;

public class EfCoreQualificationLanguageRepository : EfCoreRepository<HRMSDbContext, QualificationLanguage, int>, IQualificationLanguageRepository
{
    public EfCoreQualificationLanguageRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
