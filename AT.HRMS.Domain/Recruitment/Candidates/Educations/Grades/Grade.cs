using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;

namespace AT.HRMS.Recruitment.Candidates.Educations.Grades
{
    /// <summary>
    /// Shared grade a candidate's education can be given, not split by tenant.
    /// </summary>
    public class Grade : Entity<int>
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
    }
}
