/*
 * Gives QualificationCertification rows, keyed by int, the generic EF Core repository operations
 * over HRMSDbContext, with no queries of its own.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Qualification.Certifications;

public class EfCoreQualificationCertificationRepository : EfCoreRepository<HRMSDbContext, QualificationCertification, int>, IQualificationCertificationRepository
{
    public EfCoreQualificationCertificationRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
