/*
 * Generic ABP repository contract for education levels, keyed by int.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Recruitment.EducationLevels
{
    public interface IEducationLevelRepository : IRepository<EducationLevel, int>
    {
    }
}
