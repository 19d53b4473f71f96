/*
 * Backs RecruitmentBenifit, keyed by int, with ABP's stock EF Core repository over HRMSDbContext;
 * the constructor only forwards the context.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Recruitment.RecruitmentBenifits;

public class EfCoreRecruitmentBenifitRepository : EfCoreRepository<HRMSDbContext, RecruitmentBenifit, int>, IRecruitmentBenifitRepository
{
    public EfCoreRecruitmentBenifitRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
