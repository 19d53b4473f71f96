using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Employee.PayGrade
{
    /// <summary>
    /// Pay grade as returned to clients.
    /// </summary>
    public class EmployeePayGradeDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }
}
