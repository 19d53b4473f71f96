/*
 * Gives JobPosition, keyed by int, ABP's generic EF Core repository on HRMSDbContext, adding
 * nothing.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Recruitment.JobPositions;

public class EfCoreJobPositionRepository : EfCoreRepository<HRMSDbContext, JobPosition, int>, IJobPositionRepository
{
    public EfCoreJobPositionRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
