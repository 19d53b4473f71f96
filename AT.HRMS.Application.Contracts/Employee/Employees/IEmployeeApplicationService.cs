using Volo.Abp.Application.Services;

namespace AT.HRMS.Employee.Employees
{
    /// <summary>
    /// Create, read, update and delete of employees.
    /// </summary>
    public interface IEmployeeApplicationService : IApplicationService
    {
    }
}
