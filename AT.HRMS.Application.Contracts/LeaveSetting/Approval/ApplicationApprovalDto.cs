using System;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.LeaveSetting.Approval
{
    /// <summary>
    /// A leave application approval with its status's name.
    /// </summary>
    public class ApplicationApprovalDto : EntityDto<int>
    {
        public int LeaveApplicationId { get; set; }
        public int LeaveStatusId { get; set; }
        public DateTime ApprovedDate { get; set; }
        public string LeaveStatusName { get; set; } = string.Empty;
    }
}
