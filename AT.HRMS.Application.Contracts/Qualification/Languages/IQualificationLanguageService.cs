using Volo.Abp.Application.Services;

namespace AT.HRMS.Qualification.Languages
{
    /// <summary>
    /// Create, read, update and delete of qualification languages.
    /// </summary>
    public interface IQualificationLanguageService : IApplicationService
    {
    }
}
