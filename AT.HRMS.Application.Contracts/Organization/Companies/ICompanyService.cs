using Volo.Abp.Application.Services;

namespace AT.HRMS.Organization.Companies
{
    /// <summary>
    /// Application service over companies.
    /// </summary>
    public interface ICompanyService : IApplicationService
    {
    }
}
