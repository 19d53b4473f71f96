using Volo.Abp.Application.Services;

namespace AT.HRMS.Qualification.Skills
{
    /// <summary>
    /// Create, read, update and delete of qualification skills.
    /// </summary>
    public interface IQualificationSkillService : IApplicationService
    {
    }
}
