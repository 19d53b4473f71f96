using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.Employee.Skills
{
    /// <summary>
    /// Input for creating or updating a skill of an employee.
    /// </summary>
    public class CreateUpdateEmployeeSkillDto
    {
        public int EmployeeId { get; set; }
        public int SkillId { get; set; }
        [StringLength(250)]
        public string? Description { get; set; }
    }
}
