/*
 * Candidate's repository is ABP's generic EF Core one over HRMSDbContext, int-keyed, with no
 * members added.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Recruitment.Candidates;

public class EfCoreCandidateRepository : EfCoreRepository<HRMSDbContext, Candidate, int>, ICandidateRepository
{
    public EfCoreCandidateRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
