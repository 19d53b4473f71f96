using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.Qualification.Certifications
{
    /// <summary>
    /// Input for creating or updating a qualification certification.
    /// </summary>
    public class CreateUpdateQualificationCertificationDto
    {
        [Required]
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
    }
}
