using Volo.Abp.Application.Services;

namespace AT.HRMS.Recruitment.Candidates.Experiences
{
    /// <summary>
    /// Create, read, update and delete of candidate experiences.
    /// </summary>
    public interface IExperienceService : IApplicationService
    {
    }
}
