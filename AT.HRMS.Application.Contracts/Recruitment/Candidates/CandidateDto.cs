/*
 * Returns a candidate to callers. It holds the fields of CreateUpdateCandidateDto, an Id from
 * EntityDto<int>, a Code that the input does not have, nullable display names for the four linked
 * ids, and lists of educations and experiences.
 */
using System;
using System.Collections.Generic;
using AT.HRMS.Recruitment.Candidates.Educations;
using AT.HRMS.Recruitment.Candidates.Experiences;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Recruitment.Candidates
{
    /// <summary>
    /// A candidate with the names of linked rows and the educations and experiences listed.
    /// </summary>
    public class CandidateDto : EntityDto<int>
    {
        /// <summary>
        /// Nullable and absent from CreateUpdateCandidateDto, so a caller can read it here but
        /// cannot send it through that input.
        /// </summary>
        public string? Code { get; set; }
        public string Name { get; set; } = string.Empty;
        public string FirstName { get; set; } = string.Empty;
        public string LastName { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;
        public string Phone { get; set; } = string.Empty;
        public string CNIC { get; set; } = string.Empty;
        public string Nationality { get; set; } = string.Empty;
        public DateTime AppliedDate { get; set; }
        public int CityId { get; set; }
        public int JobPositionId { get; set; }
        public int GenderId { get; set; }
        public int MaritalStatusId { get; set; }
        public string? CityName { get; set; }
        public string? PositionName { get; set; }
        public string? GenderName { get; set; }
        public string? MaritalStatusName { get; set; }
        /// <summary>
        /// Each element type has two lists here: Educations with EducationsDto, and Experience with
        /// ExperiencesDto. All four start empty rather than null and are set independently of each
        /// other.
        /// </summary>
        public List<EducationsDto> Educations { get; set; } = new List<EducationsDto>();
        public List<ExperiencesDto> Experience { get; set; } = new List<ExperiencesDto>();
        public List<EducationsDto> EducationsDto { get; set; } = new List<EducationsDto>();
        public List<ExperiencesDto> ExperiencesDto { get; set; } = new List<ExperiencesDto>();
    }
}
