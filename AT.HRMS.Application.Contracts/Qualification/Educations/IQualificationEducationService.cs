using Volo.Abp.Application.Services;

namespace AT.HRMS.Qualification.Educations
{
    /// <summary>
    /// Create, read, update and delete of qualification educations.
    /// </summary>
    public interface IQualificationEducationService : IApplicationService
    {
    }
}
