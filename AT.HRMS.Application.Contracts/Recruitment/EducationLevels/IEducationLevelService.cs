using Volo.Abp.Application.Services;

namespace AT.HRMS.Recruitment.EducationLevels
{
    /// <summary>
    /// Create, read, update and delete of education levels.
    /// </summary>
    public interface IEducationLevelService : IApplicationService
    {
    }
}
