/*
 * Generic ABP repository contract for job positions, keyed by int.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Recruitment.JobPositions
{
    public interface IJobPositionRepository : IRepository<JobPosition, int>
    {
    }
}
