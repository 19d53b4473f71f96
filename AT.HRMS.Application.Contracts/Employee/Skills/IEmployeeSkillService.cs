using Volo.Abp.Application.Services;

namespace AT.HRMS.Employee.Skills
{
    /// <summary>
    /// Create, read, update and delete of employees' skills.
    /// </summary>
    public interface IEmployeeSkillService : IApplicationService
    {
    }
}
