/*
 * Tenant-scoped, soft-deletable past-job row tied to a candidate through CandidateId, with a start
 * date and an optional end date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Recruitment.Candidates.Experiences
{
    /// <summary>
    /// One past job of a candidate.
    /// </summary>
    public class Experience : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int CandidateId { get; set; }
        [StringLength(100)]
        public string CompanyName { get; set; } = string.Empty;
        [StringLength(100)]
        public string Position { get; set; } = string.Empty;
        public DateTime StartDate { get; set; }
        /// <summary>
        /// Null means no end date is recorded for the job.
        /// </summary>
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// Capped at 500 characters by the attribute.
        /// </summary>
        [StringLength(500)]
        public string Responsibilities { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
