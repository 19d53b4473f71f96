using Volo.Abp.Application.Services;

namespace AT.HRMS.Employee.EmploymentTypes
{
    /// <summary>
    /// Application service over employment types.
    /// </summary>
    public interface IEmploymentTypeService : IApplicationService
    {
    }
}
