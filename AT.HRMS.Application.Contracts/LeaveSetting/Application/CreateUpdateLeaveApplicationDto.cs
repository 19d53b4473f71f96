using System;

namespace AT.HRMS.LeaveSetting.Application
{
    /// <summary>
    /// Input for creating or updating a leave application; the invoice number is generated.
    /// </summary>
    public class CreateUpdateLeaveApplicationDto
    {
        public string Subject { get; set; } = string.Empty;
        public int? EmployeeId { get; set; }
        public int LeaveTypeId { get; set; }
        public DateTime RequestDate { get; set; }
        public int TotalLeave { get; set; }
        public string Details { get; set; } = string.Empty;
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }
}
