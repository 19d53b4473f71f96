using System;

namespace AT.HRMS.LeaveSetting.Approval
{
    /// <summary>
    /// Input for creating or updating a leave application approval.
    /// </summary>
    public class CreateUpdateApplicationApprovalDto
    {
        public int LeaveApplicationId { get; set; }
        public int LeaveStatusId { get; set; }
        public DateTime ApprovedDate { get; set; }
    }
}
