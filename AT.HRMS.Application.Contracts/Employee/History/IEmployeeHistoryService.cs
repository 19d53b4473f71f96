using Volo.Abp.Application.Services;

namespace AT.HRMS.Employee.History
{
    /// <summary>
    /// Create, read, update and delete of employees' past jobs.
    /// </summary>
    public interface IEmployeeHistoryService : IApplicationService
    {
    }
}
