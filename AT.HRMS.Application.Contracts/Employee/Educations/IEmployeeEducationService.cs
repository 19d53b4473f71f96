using Volo.Abp.Application.Services;

namespace AT.HRMS.Employee.Educations
{
    /// <summary>
    /// Create, read, update and delete of employees' education records.
    /// </summary>
    public interface IEmployeeEducationService : IApplicationService
    {
    }
}
