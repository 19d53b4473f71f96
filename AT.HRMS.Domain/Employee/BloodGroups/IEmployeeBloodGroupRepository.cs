using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.BloodGroups
{
    /// <summary>
    /// Repository of blood groups.
    /// </summary>
    public interface IEmployeeBloodGroupRepository : IRepository<EmployeeBloodGroup, int>
    {
    }
}
