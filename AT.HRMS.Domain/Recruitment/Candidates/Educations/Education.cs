/*
 * Tenant-scoped, soft-deletable education row that belongs to a candidate through CandidateId,
 * with a grade id and a study period.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Recruitment.Candidates.Educations
{
    /// <summary>
    /// One education entry of a candidate.
    /// </summary>
    public class Education : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int CandidateId { get; set; }
        /// <summary>
        /// Int id of a grade row; it stays 0 until set.
        /// </summary>
        public int GradeId { get; set; }
        [StringLength(100)]
        public string Degree { get; set; } = string.Empty;
        [StringLength(200)]
        public string Institution { get; set; } = string.Empty;
        public DateTime StartDate { get; set; }
        /// <summary>
        /// Null means no end date is recorded.
        /// </summary>
        public DateTime? EndDate { get; set; }
        public Guid? TenantId { get; set; }
    }
}
