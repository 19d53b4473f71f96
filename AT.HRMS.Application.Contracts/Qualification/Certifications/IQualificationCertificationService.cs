using Volo.Abp.Application.Services;

namespace AT.HRMS.Qualification.Certifications
{
    /// <summary>
    /// Create, read, update and delete of qualification certifications.
    /// </summary>
    public interface IQualificationCertificationService : IApplicationService
    {
    }
}
