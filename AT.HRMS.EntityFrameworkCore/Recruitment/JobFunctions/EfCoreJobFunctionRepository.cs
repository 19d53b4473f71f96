/*
 * JobFunction's repository: ABP's generic EF Core repository over HRMSDbContext, int-keyed, with
 * no members added.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Recruitment.JobFunctions;

public class EfCoreJobFunctionRepository : EfCoreRepository<HRMSDbContext, JobFunction, int>, IJobFunctionRepository
{
    public EfCoreJobFunctionRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
