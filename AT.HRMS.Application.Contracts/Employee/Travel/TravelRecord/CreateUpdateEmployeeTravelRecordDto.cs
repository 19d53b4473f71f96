/*
 * Carries one trip of an employee from the caller to the service; it has no data annotations, so
 * no length or presence checks apply.
 */
using System;

namespace AT.HRMS.Employee.Travel.TravelRecord
{
    /// <summary>
    /// Input for creating or updating a trip of an employee.
    /// </summary>
    public class CreateUpdateEmployeeTravelRecordDto
    {
        public int EmployeeId { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Purpose { get; set; } = string.Empty;
        public string Details { get; set; } = string.Empty;
        public string TravelFrom { get; set; } = string.Empty;
        public string TravelTo { get; set; } = string.Empty;
        /// <summary>
        /// The budget and both dates are nullable and stay null when not given, while TravelWayId
        /// defaults to 0.
        /// </summary>
        public decimal? TravelBudget { get; set; }
        public DateTime? TravelDate { get; set; }
        public DateTime? ReturnDate { get; set; }
        public string? Attachment { get; set; }
        public int TravelWayId { get; set; }
    }
}
