/*
 * Declares the employee language repository, inheriting all CRUD from ABP.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.EmployeeLanguages
{
    public interface IEmployeeLanguageRepository : IRepository<EmployeeLanguage, int>
    {
    }
}
