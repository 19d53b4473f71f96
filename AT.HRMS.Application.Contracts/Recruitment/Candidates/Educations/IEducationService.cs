using Volo.Abp.Application.Services;

namespace AT.HRMS.Recruitment.Candidates.Educations
{
    /// <summary>
    /// Create, read, update and delete of candidate educations.
    /// </summary>
    public interface IEducationService : IApplicationService
    {
    }
}
