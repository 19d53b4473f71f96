/*
 * Generic ABP repository contract for job functions, keyed by int.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Recruitment.JobFunctions
{
    public interface IJobFunctionRepository : IRepository<JobFunction, int>
    {
    }
}
