using System;

namespace AT.HRMS.LeaveSetting.Holiday
{
    /// <summary>
    /// Input for creating or updating a holiday.
    /// </summary>
    public class CreateUpdateLeaveHolidayDto
    {
        public string Name { get; set; } = string.Empty;
        public DateTime HolidayDate { get; set; }
        public int LeavePeriodId { get; set; }
        public string? ColorCode { get; set; }
    }
}
