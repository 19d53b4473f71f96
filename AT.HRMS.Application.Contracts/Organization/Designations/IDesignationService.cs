using Volo.Abp.Application.Services;

namespace AT.HRMS.Organization.Designations
{
    /// <summary>
    /// Application service over designations.
    /// </summary>
    public interface IDesignationService : IApplicationService
    {
    }
}
