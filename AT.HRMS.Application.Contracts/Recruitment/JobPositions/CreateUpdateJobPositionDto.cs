using System;
using System.Collections.Generic;

namespace AT.HRMS.Recruitment.JobPositions
{
    /// <summary>
    /// Input for creating or updating a job position; the code is generated, not taken from here.
    /// </summary>
    public class CreateUpdateJobPositionDto
    {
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
        public List<int> BenifitIds { get; set; } = new List<int>();
    }
}
