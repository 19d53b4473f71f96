using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Employee.Skills
{
    /// <summary>
    /// A skill of an employee as returned to callers, with the skill's name.
    /// </summary>
    public class EmployeeSkillDto : EntityDto<int>
    {
        public int EmployeeId { get; set; }
        public int SkillId { get; set; }
        public string SkillName { get; set; } = string.Empty;
        public string? Description { get; set; }
    }
}
