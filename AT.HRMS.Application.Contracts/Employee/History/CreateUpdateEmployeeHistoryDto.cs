/*
 * Carries one past job of an employee from the caller to the service, and ABP checks it against
 * its data annotations.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.Employee.History
{
    /// <summary>
    /// Input for creating or updating a past job of an employee.
    /// </summary>
    public class CreateUpdateEmployeeHistoryDto
    {
        public int EmployeeId { get; set; }
        /// <summary>
        /// StringLength caps Name, CompanyName and Responsibilities at 250 characters, but none of
        /// them is Required, so empty text passes.
        /// </summary>
        [StringLength(250)]
        public string Name { get; set; } = string.Empty;
        [StringLength(250)]
        public string CompanyName { get; set; } = string.Empty;
        /// <summary>
        /// WorkFrom and WorkTo are not nullable, so if left out they arrive as DateTime.MinValue.
        /// </summary>
        public DateTime WorkFrom { get; set; }
        public DateTime WorkTo { get; set; }
        [StringLength(250)]
        public string? Responsibilities { get; set; }
        public decimal LastSalary { get; set; }
        public DateTime? ResignedAt { get; set; }
        public bool IsVerified { get; set; }
        public int? VerifiedBy { get; set; }
        public DateTime? VerifiedDateTime { get; set; }
        public int? DesignationId { get; set; }
    }
}
