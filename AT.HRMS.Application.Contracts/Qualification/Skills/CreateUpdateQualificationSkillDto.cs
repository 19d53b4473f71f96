using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.Qualification.Skills
{
    /// <summary>
    /// Input for creating or updating a qualification skill.
    /// </summary>
    public class CreateUpdateQualificationSkillDto
    {
        [Required]
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
    }
}
