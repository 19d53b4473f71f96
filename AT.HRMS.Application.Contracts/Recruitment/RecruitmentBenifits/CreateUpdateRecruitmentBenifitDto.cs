using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.Recruitment.RecruitmentBenifits
{
    /// <summary>
    /// Input for creating or updating a recruitment benefit.
    /// </summary>
    public class CreateUpdateRecruitmentBenifitDto
    {
        [Required]
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
    }
}
