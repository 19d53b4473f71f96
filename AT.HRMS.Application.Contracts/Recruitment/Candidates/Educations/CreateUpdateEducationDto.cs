using System;

namespace AT.HRMS.Recruitment.Candidates.Educations
{
    /// <summary>
    /// Input for creating or updating a candidate education entry.
    /// </summary>
    public class CreateUpdateEducationDto
    {
        public int CandidateId { get; set; }
        public int GradeId { get; set; }
        public string Degree { get; set; } = string.Empty;
        public string Institution { get; set; } = string.Empty;
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
