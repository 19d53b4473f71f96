using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.Recruitment.JobFunctions
{
    /// <summary>
    /// Input for creating or updating a job function.
    /// </summary>
    public class CreateUpdateJobFunctionDto
    {
        [Required]
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
    }
}
