/*
 * Tenant-scoped, soft-deletable job opening. It points to a department and an employment type by
 * required int ids, and to an education level, experience level, city and job function by optional
 * ones. It also holds a salary range and an optional closing date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Recruitment.JobPositions
{
    /// <summary>
    /// Open position of a department; BenifitIds holds recruitment benefit ids joined by commas.
    /// </summary>
    public class JobPosition : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(50)]
        public string? JobCode { get; set; }
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
        [StringLength(100)]
        public string JobTitle { get; set; } = string.Empty;
        [StringLength(500)]
        public string ShortDescription { get; set; } = string.Empty;
        public int DepartmentId { get; set; }
        public int EmploymentTypeId { get; set; }
        public int? EducationLevelId { get; set; }
        public int? ExperienceLevelId { get; set; }
        public int? CityId { get; set; }
        public int? JobFunctionId { get; set; }
        /// <summary>
        /// No length cap is set here; for example, benefits 3 and 7 would be stored as "3,7".
        /// </summary>
        public string BenifitIds { get; set; } = string.Empty;
        public decimal MinSalary { get; set; }
        public decimal MaxSalary { get; set; }
        /// <summary>
        /// Null leaves the position without a closing date.
        /// </summary>
        public DateTime? ClosingDate { get; set; }
        public Guid? TenantId { get; set; }
    }
}
