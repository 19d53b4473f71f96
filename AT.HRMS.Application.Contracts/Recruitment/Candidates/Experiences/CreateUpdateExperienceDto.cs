using System;

namespace AT.HRMS.Recruitment.Candidates.Experiences
{
    /// <summary>
    /// Input for creating or updating a candidate experience entry.
    /// </summary>
    public class CreateUpdateExperienceDto
    {
        public int CandidateId { get; set; }
        public string CompanyName { get; set; } = string.Empty;
        public string Position { get; set; } = string.Empty;
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string Responsibilities { get; set; } = string.Empty;
    }
}
