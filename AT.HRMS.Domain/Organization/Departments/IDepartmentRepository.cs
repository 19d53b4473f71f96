using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Organization.Departments
{
    /// <summary>
    /// Repository of departments.
    /// </summary>
    public interface IDepartmentRepository : IRepository<Department, int>
    {
    }
}
