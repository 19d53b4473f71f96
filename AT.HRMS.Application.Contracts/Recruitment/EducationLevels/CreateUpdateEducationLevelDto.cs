using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.Recruitment.EducationLevels
{
    /// <summary>
    /// Input for creating or updating a education level.
    /// </summary>
    public class CreateUpdateEducationLevelDto
    {
        [Required]
        [StringLength(100)]
        public string Title { get; set; } = string.Empty;
    }
}
