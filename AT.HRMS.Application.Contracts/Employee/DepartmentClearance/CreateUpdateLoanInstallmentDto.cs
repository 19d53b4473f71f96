/*
 * Takes a department clearance from clients. It links an employee, a department and a final
 * settlement with a clearance date, a cleared flag and free-text remarks and details.
 */
using System;

namespace AT.HRMS.Employee.DepartmentClearance
{
    /// <summary>
    /// Input for creating or updating a department clearance.
    /// </summary>
    public class CreateUpdateLoanInstallmentDto
    {
        public int EmployeeId { get; set; }
        public int DepartmentId { get; set; }
        public int FinalSettlementsId { get; set; }
        public DateTime ClearanceDate { get; set; }
        /// <summary>
        /// A plain bool, so an omitted flag binds as false.
        /// </summary>
        public bool IsCleared { get; set; }
        public string Remarks { get; set; } = string.Empty;
        public string ClearanceDetail { get; set; } = string.Empty;
    }
}
