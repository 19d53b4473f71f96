using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Employee.Educations
{
    /// <summary>
    /// An employee's education as returned to callers, with dates as "yyyy-MM-dd" text and the qualification's name.
    /// </summary>
    public class EmployeeEducationDto : EntityDto<int>
    {
        public int EmployeeId { get; set; }
        public int EducationId { get; set; }
        public string EducationName { get; set; } = string.Empty;
        public string StartDate { get; set; } = string.Empty;
        public string EndDate { get; set; } = string.Empty;
    }
}
