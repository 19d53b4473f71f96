namespace AT.HRMS.LeaveSetting.DayStatus
{
    /// <summary>
    /// Input for creating or updating a leave day status.
    /// </summary>
    public class CreateUpdateLeaveDayStatusDto
    {
        public string Name { get; set; } = string.Empty;
    }
}
