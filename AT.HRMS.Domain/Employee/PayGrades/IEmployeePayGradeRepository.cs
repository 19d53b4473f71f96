using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.PayGrades
{
    /// <summary>
    /// Repository of pay grades.
    /// </summary>
    public interface IEmployeePayGradeRepository : IRepository<EmployeePayGrade, int>
    {
    }
}
