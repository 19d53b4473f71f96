using Volo.Abp.Application.Services;

namespace AT.HRMS.Employee.BloodGroups
{
    /// <summary>
    /// Application service over blood groups.
    /// </summary>
    public interface IEmployeeBloodGroupService : IApplicationService
    {
    }
}
