/*
 * Carries a leave policy back to clients: its editable fields mirror the create/update input, and
 * two display names are added beside LeaveTypeId and DepartmentId.
 */
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.LeaveSetting.Policy
{
    /// <summary>
    /// A leave policy with its department's and leave type's names.
    /// </summary>
    public class LeavePolicyDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
        public int LeaveTypeId { get; set; }
        public int DepartmentId { get; set; }
        public int MonthlyAllowedLeave { get; set; }
        public int YearlyAllowedLeave { get; set; }
        public bool AccruedFlag { get; set; }
        public int RequiredApprovals { get; set; }
        /// <summary>
        /// Starts as an empty string, not null, when nothing assigns it; LeaveTypeName below does
        /// the same.
        /// </summary>
        public string DepartmentName { get; set; } = string.Empty;
        public string LeaveTypeName { get; set; } = string.Empty;
    }
}
