using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.EmploymentTypes
{
    /// <summary>
    /// Repository of employment types.
    /// </summary>
    public interface IEmploymentTypeRepository : IRepository<EmploymentType, int>
    {
    }
}
