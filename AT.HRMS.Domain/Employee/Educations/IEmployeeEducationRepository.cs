/*
 * Declares the employee education repository with only generic CRUD members.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.Educations
{
    public interface IEmployeeEducationRepository : IRepository<EmployeeEducation, int>
    {
    }
}
