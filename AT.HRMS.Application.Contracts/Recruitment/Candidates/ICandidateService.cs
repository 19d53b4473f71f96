using Volo.Abp.Application.Services;

namespace AT.HRMS.Recruitment.Candidates
{
    /// <summary>
    /// Create, read, update and delete of candidates.
    /// </summary>
    public interface ICandidateService : IApplicationService
    {
    }
}
