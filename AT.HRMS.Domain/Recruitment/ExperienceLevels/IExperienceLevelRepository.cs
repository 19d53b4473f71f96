/*
 * Generic ABP repository contract for experience levels, keyed by int.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Recruitment.ExperienceLevels
{
    public interface IExperienceLevelRepository : IRepository<ExperienceLevel, int>
    {
    }
}
