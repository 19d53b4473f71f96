using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.Qualification.Educations
{
    /// <summary>
    /// Input for creating or updating a qualification education.
    /// </summary>
    public class CreateUpdateQualificationEducationDto
    {
        [Required]
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
    }
}
