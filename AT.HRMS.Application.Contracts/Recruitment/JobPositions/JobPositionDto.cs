/*
 * Returns a job position to callers. It holds the input fields, an Id, a nullable JobCode that the
 * input does not have, and nullable display names for each linked id.
 */
using System;
using System.Collections.Generic;
using AT.HRMS.LookUps;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Recruitment.JobPositions
{
    /// <summary>
    /// A job position with the names of its linked rows and its benefits as lookup items.
    /// </summary>
    public class JobPositionDto : EntityDto<int>
    {
        public string? JobCode { get; set; }
        public string Name { get; set; } = string.Empty;
        public string JobTitle { get; set; } = string.Empty;
        public string ShortDescription { get; set; } = string.Empty;
        public int DepartmentId { get; set; }
        public int EmploymentTypeId { get; set; }
        public int? EducationLevelId { get; set; }
        public int? ExperienceLevelId { get; set; }
        public int? CityId { get; set; }
        public int? JobFunctionId { get; set; }
        public decimal MinSalary { get; set; }
        public decimal MaxSalary { get; set; }
        public DateTime? ClosingDate { get; set; }
        /// <summary>
        /// Shares its name with the input's BenifitIds, but there the list holds ints and here it
        /// holds lookup items, so mapping between the two types needs its own rule for it.
        /// </summary>
        public List<RecruitmentBenifitLookUpDto> BenifitIds { get; set; } = new List<RecruitmentBenifitLookUpDto>();
        /// <summary>
        /// Display names for the linked ids. Being nullable, they can be empty even when the id
        /// beside them is set.
        /// </summary>
        public string? DepartmentName { get; set; }
        public string? EmploymentTypeName { get; set; }
        public string? EducationLevelName { get; set; }
        public string? ExperienceLevelName { get; set; }
        public string? CityName { get; set; }
        public string? JobFunctionName { get; set; }
    }
}
