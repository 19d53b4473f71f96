using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.Recruitment.ExperienceLevels
{
    /// <summary>
    /// Input for creating or updating a experience level.
    /// </summary>
    public class CreateUpdateExperienceLevelDto
    {
        [Required]
        [StringLength(100)]
        public string Title { get; set; } = string.Empty;
    }
}
