using System;

namespace AT.HRMS.LeaveSetting.Period
{
    /// <summary>
    /// Input for creating or updating a leave period.
    /// </summary>
    public class CreateUpdateLeavePeriodDto
    {
        public string Name { get; set; } = string.Empty;
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public bool? IsActive { get; set; }
    }
}
