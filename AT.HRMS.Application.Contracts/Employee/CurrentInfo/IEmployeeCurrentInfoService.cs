using Volo.Abp.Application.Services;

namespace AT.HRMS.Employee.CurrentInfo
{
    /// <summary>
    /// Create, read, update and delete of employees' current job info.
    /// </summary>
    public interface IEmployeeCurrentInfoService : IApplicationService
    {
    }
}
