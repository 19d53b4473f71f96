using Volo.Abp.Application.Services;

namespace AT.HRMS.Recruitment.RecruitmentBenifits
{
    /// <summary>
    /// Create, read, update and delete of recruitment benefits.
    /// </summary>
    public interface IRecruitmentBenifitService : IApplicationService
    {
    }
}
