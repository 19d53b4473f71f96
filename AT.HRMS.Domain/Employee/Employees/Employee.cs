/*
 * Holds the main employee record: identity and contact details, joining, confirmation and leaving
 * dates, salary, and links to lookup rows by integer id. Only Branch is a navigation property;
 * every other reference is a bare id. StringLength limits set both validation and column lengths.
 * [Required] marks the names and the lookup ids that must be set. The ABP base adds the int Id,
 * audit and soft-delete fields, and TenantId scopes rows to a tenant.
 */
using AT.HRMS.Organization.BranchInformation.Branches;
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Employee.Employees
{
    public class Employee : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(50)]
        public string? Code { get; set; }
        /// <summary>
        /// [Required] rejects null and empty strings on validation, so Name and FatherName need
        /// text even though they start as empty.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
        [Required]
        [StringLength(50)]
        public string FatherName { get; set; } = string.Empty;
        /// <summary>
        /// On a non-nullable int, [Required] always passes because a value is always present, so an
        /// id of 0 is not rejected by it.
        /// </summary>
        [Required]
        public int CountryId { get; set; }
        [DataType(DataType.Date)]
        public DateTime? Birthday { get; set; }
        [Required]
        public int GenderId { get; set; }
        public int? BloodGroupId { get; set; }
        [Required]
        public int MaritalStatusId { get; set; }
        [StringLength(15)]
        public string? CNIC { get; set; }
        [DataType(DataType.Date)]
        public DateTime? CNICExpiry { get; set; }
        [StringLength(200)]
        public string? DrivingLicense { get; set; }
        [DataType(DataType.Date)]
        public DateTime? DrivingLicenseExpiry { get; set; }
        [StringLength(100)]
        public string? Address { get; set; }
        [StringLength(10)]
        public string? PostalCode { get; set; }
        [StringLength(14)]
        public string? MobilePhone { get; set; }
        /// <summary>
        /// With no StringLength, SecondaryPhone, EmergencyName, EmergencyNumber and PerviousLoan
        /// get no length limit.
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
        [DataType(DataType.Date)]
        public DateTime? ConfirmationDate { get; set; }
        [DataType(DataType.Date)]
        public DateTime? StartDate { get; set; }
        [DataType(DataType.Date)]
        public DateTime? EndDate { get; set; }
        [DataType(DataType.Date)]
        public DateTime? JoiningDate { get; set; }
        public int? BranchId { get; set; }
        public int? StateId { get; set; }
        public decimal BasicSalary { get; set; }
        public string PerviousLoan { get; set; } = string.Empty;
        [DataType(DataType.Date)]
        public DateTime? PerviousLoanDate { get; set; }
        public Guid? TenantId { get; set; }
        [DataType(DataType.Date)]
        public DateTime? ResignDate { get; set; }
        /// <summary>
        /// Navigation to the branch; BranchId is nullable, so an employee can have no branch, and
        /// this stays null unless it is loaded.
        /// </summary>
        public Branch Branch { get; set; }
    }
}
