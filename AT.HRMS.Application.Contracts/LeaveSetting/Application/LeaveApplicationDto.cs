using System;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.LeaveSetting.Application
{
    /// <summary>
    /// A leave application with its dates as yyyy-MM-dd text and its leave type's name and approval count.
    /// </summary>
    public class LeaveApplicationDto : EntityDto<int>
    {
        public string Subject { get; set; } = string.Empty;
        public int? EmployeeId { get; set; }
        public int LeaveTypeId { get; set; }
        public DateTime RequestDate { get; set; }
        public int TotalLeave { get; set; }
        public string Details { get; set; } = string.Empty;
        public string FromDate { get; set; } = string.Empty;
        public string ToDate { get; set; } = string.Empty;
        public string InvoiceNumber { get; set; } = string.Empty;
        public string LeaveTypeName { get; set; } = string.Empty;
        public int TotalApprovals { get; set; }
    }
}
