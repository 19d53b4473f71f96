/*
 * Returns one education entry. It holds the fields of CreateUpdateEducationDto plus the Id and a
 * nullable GradeName, which the input has no field for.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Recruitment.Candidates.Educations
{
    /// <summary>
    /// A candidate education entry with its grade name.
    /// </summary>
    public class EducationsDto : EntityDto<int>
    {
        public int CandidateId { get; set; }
        public int GradeId { get; set; }
        public string Degree { get; set; } = string.Empty;
        public string Institution { get; set; } = string.Empty;
        public DateTime StartDate { get; set; }
        /// <summary>
        /// Null means no end date is recorded; StartDate cannot be null.
        /// </summary>
        public DateTime? EndDate { get; set; }
        public string? GradeName { get; set; }
    }
}
