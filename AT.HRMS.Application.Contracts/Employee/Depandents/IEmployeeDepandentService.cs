using Volo.Abp.Application.Services;

namespace AT.HRMS.Employee.Depandents
{
    /// <summary>
    /// Create, read, update and delete of employees' dependents.
    /// </summary>
    public interface IEmployeeDepandentService : IApplicationService
    {
    }
}
