namespace AT.HRMS.LeaveSetting.WorkingDay
{
    /// <summary>
    /// Input for creating or updating a working day.
    /// </summary>
    public class CreateUpdateLeaveWorkingDayDto
    {
        public string Name { get; set; } = string.Empty;
        public int LeaveDayStatusId { get; set; }
    }
}
