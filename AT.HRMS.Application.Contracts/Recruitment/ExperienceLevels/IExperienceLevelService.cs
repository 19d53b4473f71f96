using Volo.Abp.Application.Services;

namespace AT.HRMS.Recruitment.ExperienceLevels
{
    /// <summary>
    /// Create, read, update and delete of experience levels.
    /// </summary>
    public interface IExperienceLevelService : IApplicationService
    {
    }
}
