/*
 * Declares the employee history repository, adding nothing to IRepository.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.History
{
    public interface IEmployeeHistoryRepository : IRepository<EmployeeHistory, int>
    {
    }
}
