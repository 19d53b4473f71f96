/*
 * Returns one experience entry with the same fields as CreateUpdateExperienceDto plus the Id from
 * EntityDto<int>.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Recruitment.Candidates.Experiences
{
    /// <summary>
    /// A candidate experience entry.
    /// </summary>
    public class ExperiencesDto : EntityDto<int>
    {
        public int CandidateId { get; set; }
        public string CompanyName { get; set; } = string.Empty;
        public string Position { get; set; } = string.Empty;
        public DateTime StartDate { get; set; }
        /// <summary>
        /// The only date that may be null; StartDate always holds a value.
        /// </summary>
        public DateTime? EndDate { get; set; }
        public string Responsibilities { get; set; } = string.Empty;
    }
}
