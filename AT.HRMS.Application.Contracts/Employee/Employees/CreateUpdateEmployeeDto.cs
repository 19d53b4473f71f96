/*
 * Carries the fields a caller sends to add or edit an employee; ABP checks the data annotations
 * before the service method runs, so a value longer than its StringLength or a missing Required
 * field is rejected with a validation error.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.Employee.Employees
{
    /// <summary>
    /// Input for creating or updating an employee; on create the code is generated from the branch and department.
    /// </summary>
    public class CreateUpdateEmployeeDto
    {
        /// <summary>
        /// Optional: StringLength skips null, so leaving Code null passes validation.
        /// </summary>
        [StringLength(50)]
        public string? Code { get; set; }
        /// <summary>
        /// Required refuses empty text as well as null, so the string.Empty default fails unless
        /// the caller fills it in.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
        [Required]
        [StringLength(50)]
        public string FatherName { get; set; } = string.Empty;
        /// <summary>
        /// Ids that are not nullable arrive as 0 when the caller leaves them out, while nullable
        /// ones such as BloodGroupId stay null.
        /// </summary>
        public int CountryId { get; set; }
        public DateTime? Birthday { get; set; }
        public int GenderId { get; set; }
        public int? BloodGroupId { get; set; }
        public int MaritalStatusId { get; set; }
        [StringLength(15)]
        public string? CNIC { get; set; }
        public DateTime? CNICExpiry { get; set; }
        [StringLength(200)]
        public string? DrivingLicense { get; set; }
        public DateTime? DrivingLicenseExpiry { get; set; }
        [StringLength(100)]
        public string? Address { get; set; }
        [StringLength(10)]
        public string? PostalCode { get; set; }
        [StringLength(14)]
        public string? MobilePhone { get; set; }
        /// <summary>
        /// SecondaryPhone, EmergencyName and EmergencyNumber carry no StringLength, so text of any
        /// length passes here.
        /// </summary>
        public string SecondaryPhone { get; set; } = string.Empty;
        [StringLength(50)]
        public string? WorkEmail { get; set; }
        [StringLength(300)]
        public string? Notes { get; set; }
        [StringLength(200)]
        public string? ImageUrl { get; set; }
        [StringLength(10)]
        public string? MachineNo { get; set; }
        public string EmergencyName { get; set; } = string.Empty;
        public string EmergencyNumber { get; set; } = string.Empty;
        public int? DepartmentId { get; set; }
        public int? DesignationId { get; set; }
        public bool Status { get; set; }
        public int CityId { get; set; }
        public int NationalityId { get; set; }
        public int ProbationPeriod { get; set; }
        public DateTime? ConfirmationDate { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public DateTime? JoiningDate { get; set; }
        public int? BranchId { get; set; }
        public int? StateId { get; set; }
        public decimal BasicSalary { get; set; }
        /// <summary>
        /// PerviousLoan is text, not a number, and has no length limit.
        /// </summary>
        public string PerviousLoan { get; set; } = string.Empty;
        public DateTime? PerviousLoanDate { get; set; }
        public DateTime? ResignDate { get; set; }
    }
}
