/*
 * Declares the employee skill repository with only inherited CRUD operations.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.Skills
{
    public interface IEmployeeSkillRepository : IRepository<EmployeeSkill, int>
    {
    }
}
