/*
 * Declares the employee dependent repository, relying on inherited CRUD only.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.Depandents
{
    public interface IEmployeeDepandentRepository : IRepository<EmployeeDepandent, int>
    {
    }
}
