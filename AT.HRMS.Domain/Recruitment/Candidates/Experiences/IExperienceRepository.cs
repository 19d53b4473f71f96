/*
 * Generic ABP repository contract for candidate experience rows, keyed by int.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Recruitment.Candidates.Experiences
{
    public interface IExperienceRepository : IRepository<Experience, int>
    {
    }
}
