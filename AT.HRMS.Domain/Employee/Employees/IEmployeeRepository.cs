/*
 * Declares the employee repository with only ABP's int-keyed CRUD.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.Employees
{
    public interface IEmployeeRepository : IRepository<Employee, int>
    {
    }
}
