using Volo.Abp.Application.Services;

namespace AT.HRMS.Employee.PayGrade
{
    /// <summary>
    /// Application service over pay grades.
    /// </summary>
    public interface IEmployeePayGradeService : IApplicationService
    {
    }
}
