using System;

namespace AT.HRMS.Organization.Shifts
{
    /// <summary>
    /// Input for creating or editing a shift; the service computes TotalWorkingHourse.
    /// </summary>
    public class CreateUpdateShiftDto
    {
        public string Name { get; set; } = string.Empty;
        public TimeSpan CheckInTime { get; set; }
        public TimeSpan CheckOutTime { get; set; }
        public decimal TotalWorkingHourse { get; set; }
    }
}
