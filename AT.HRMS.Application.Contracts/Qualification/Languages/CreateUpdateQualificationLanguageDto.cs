using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.Qualification.Languages
{
    /// <summary>
    /// Input for creating or updating a qualification language.
    /// </summary>
    public class CreateUpdateQualificationLanguageDto
    {
        [Required]
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
    }
}
