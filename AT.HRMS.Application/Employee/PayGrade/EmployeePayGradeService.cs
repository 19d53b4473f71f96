/*
 * Provides generic ABP create, read, update, delete and paged-list operations for employee pay
 * grades keyed by int, using the injected pay grade repository.
 */
using AT.HRMS.Employee.Employees;
using AT.HRMS.Employee.PayGrades;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Services;

namespace AT.HRMS.Employee.PayGrade
{
    /// <summary>
    /// Every operation requires this permission, including reads.
    /// </summary>
    [Authorize("HRMS.EmployeePayGrades")]
    public class EmployeePayGradeService : CrudAppService<
        PayGrades.EmployeePayGrade,
        EmployeePayGradeDto,
        int,
        EmployeeIdPagedAndSortedResultRequestDto,
        CreateUpdateEmployeePayGradeDto>,
    IEmployeePayGradeService
    {
        public EmployeePayGradeService(IEmployeePayGradeRepository employeePayGradeRepository)
            : base(employeePayGradeRepository)
        {
            // The base service also checks these policies before each create, update or delete.
            CreatePolicyName = "HRMS.EmployeePayGrades.Create";
            UpdatePolicyName = "HRMS.EmployeePayGrades.Edit";
            DeletePolicyName = "HRMS.EmployeePayGrades.Delete";
        }
    }
}
