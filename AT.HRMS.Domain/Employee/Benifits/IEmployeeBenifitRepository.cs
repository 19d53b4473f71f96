/*
 * Declares the employee benefit repository with only ABP's generic CRUD.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.Benifits
{
    public interface IEmployeeBenifitRepository : IRepository<EmployeeBenifit, int>
    {
    }
}
