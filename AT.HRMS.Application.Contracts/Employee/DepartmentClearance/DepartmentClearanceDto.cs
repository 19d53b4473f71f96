/*
 * Carries one department's sign-off on a leaving employee's final settlement, with the audit
 * fields that FullAuditedEntityDto<int> adds.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Employee.DepartmentClearance
{
    /// <summary>
    /// One department's sign-off for a leaving employee, as returned to callers.
    /// </summary>
    public class DepartmentClearanceDto : FullAuditedEntityDto<int>
    {
        public int EmployeeId { get; set; }
        public int DepartmentId { get; set; }
        /// <summary>
        /// Links the sign-off to its settlement; FinalSettlementDto lists these under
        /// DepartmentClearances.
        /// </summary>
        public int FinalSettlementsId { get; set; }
        public string DepartmentName { get; set; } = string.Empty;
        public DateTime ClearanceDate { get; set; }
        public bool IsCleared { get; set; }
        public string Remarks { get; set; } = string.Empty;
        public string ClearanceDetail { get; set; } = string.Empty;
    }
}
