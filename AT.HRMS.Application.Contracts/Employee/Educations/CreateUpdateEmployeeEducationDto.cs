using System;

namespace AT.HRMS.Employee.Educations
{
    /// <summary>
    /// Input for creating or updating an employee's education.
    /// </summary>
    public class CreateUpdateEmployeeEducationDto
    {
        public int EmployeeId { get; set; }
        public int EducationId { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
