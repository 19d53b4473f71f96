/*
 * Gives Education, keyed by int, the generic ABP EF Core repository on HRMSDbContext, adding
 * nothing.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Recruitment.Candidates.Educations;

public class EfCoreEducationRepository : EfCoreRepository<HRMSDbContext, Education, int>, IEducationRepository
{
    public EfCoreEducationRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
