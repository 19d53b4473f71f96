/*
 * Tenant-scoped, soft-deletable candidate aggregate. It links to a city, a job position, a gender
 * and a marital status by plain int ids. It also owns lists of Education and Experience rows, and
 * each child row carries a CandidateId that points back to this candidate. Length caps come from
 * the StringLength attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using AT.HRMS.Recruitment.Candidates.Educations;
using AT.HRMS.Recruitment.Candidates.Experiences;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Recruitment.Candidates
{
    /// <summary>
    /// Applicant for a job position, with the educations and experiences listed on the application.
    /// </summary>
    public class Candidate : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        /// <summary>
        /// Nullable, unlike the other strings, which start out as empty strings.
        /// </summary>
        [StringLength(50)]
        public string? Code { get; set; }
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
        [StringLength(50)]
        public string FirstName { get; set; } = string.Empty;
        [StringLength(50)]
        public string LastName { get; set; } = string.Empty;
        [StringLength(100)]
        public string Email { get; set; } = string.Empty;
        [StringLength(20)]
        public string Phone { get; set; } = string.Empty;
        [StringLength(15)]
        public string CNIC { get; set; } = string.Empty;
        [StringLength(50)]
        public string Nationality { get; set; } = string.Empty;
        public DateTime AppliedDate { get; set; }
        public int CityId { get; set; }
        public int JobPositionId { get; set; }
        public int GenderId { get; set; }
        public int MaritalStatusId { get; set; }
        /// <summary>
        /// Starts as an empty list, so code that adds children to a new candidate needs no null
        /// check.
        /// </summary>
        public ICollection<Education> Educations { get; set; } = new List<Education>();
        public ICollection<Experience> Experiences { get; set; } = new List<Experience>();
        public Guid? TenantId { get; set; }
    }
}
