using Volo.Abp.Application.Services;

namespace AT.HRMS.Employee.EmployeeLanguages
{
    /// <summary>
    /// Create, read, update and delete of employees' languages.
    /// </summary>
    public interface IEmployeeLanguageService : IApplicationService
    {
    }
}
