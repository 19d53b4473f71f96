/*
 * Shapes an employee for callers, with ids next to the names of their lookups, such as GenderName
 * next to GenderId, and several dates held as text rather than DateTime. Id comes from
 * EntityDto<int>. Every string property without a ? starts as empty text, so a name that is never
 * set reads as "" rather than null.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Employee.Employees
{
    /// <summary>
    /// An employee as returned to callers, with dates as "yyyy-MM-dd" text and the names of the joined lookups.
    /// </summary>
    public class EmployeeDto : EntityDto<int>
    {
        public string? Code { get; set; }
        public string Name { get; set; } = string.Empty;
        public string FatherName { get; set; } = string.Empty;
        public int CountryId { get; set; }
        /// <summary>
        /// Birthday, CNICExpiry, DrivingLicenseExpiry, ConfirmationDate and JoiningDate are strings
        /// here, while the create and update input holds them as DateTime?.
        /// </summary>
        public string Birthday { get; set; } = string.Empty;
        public int GenderId { get; set; }
        public string GenderName { get; set; } = string.Empty;
        /// <summary>
        /// BloodGroupId may be null, but BloodGroupName is non-nullable text.
        /// </summary>
        public int? BloodGroupId { get; set; }
        public string BloodGroupName { get; set; } = string.Empty;
        public int MaritalStatusId { get; set; }
        public string MaritalStatusName { get; set; } = string.Empty;
        public string? CNIC { get; set; }
        public string CNICExpiry { get; set; } = string.Empty;
        public string? DrivingLicense { get; set; }
        public string DrivingLicenseExpiry { get; set; } = string.Empty;
        public string? Address { get; set; }
        public string? PostalCode { get; set; }
        public string? MobilePhone { get; set; }
        public string SecondaryPhone { get; set; } = string.Empty;
        public string? WorkEmail { get; set; }
        public string? Notes { get; set; }
        public string? ImageUrl { get; set; }
        public string? MachineNo { get; set; }
        public string EmergencyName { get; set; } = string.Empty;
        public string EmergencyNumber { get; set; } = string.Empty;
        /// <summary>
        /// DepartmentId and DesignationId may be null, but their name fields are still non-nullable
        /// text.
        /// </summary>
        public int? DepartmentId { get; set; }
        public string DepartmentName { get; set; } = string.Empty;
        public int? DesignationId { get; set; }
        public string DesignationName { get; set; } = string.Empty;
        public bool Status { get; set; }
        public int CityId { get; set; }
        public int NationalityId { get; set; }
        public int ProbationPeriod { get; set; }
        public string ConfirmationDate { get; set; } = string.Empty;
        /// <summary>
        /// StartDate, EndDate, PerviousLoanDate and ResignDate stay DateTime?, unlike the text
        /// dates above, so a client reads two date forms from one employee.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string JoiningDate { get; set; } = string.Empty;
        public int? BranchId { get; set; }
        public string BranchName { get; set; } = string.Empty;
        public int? StateId { get; set; }
        public decimal BasicSalary { get; set; }
        public string PerviousLoan { get; set; } = string.Empty;
        public DateTime? PerviousLoanDate { get; set; }
        public DateTime? ResignDate { get; set; }
    }
}
