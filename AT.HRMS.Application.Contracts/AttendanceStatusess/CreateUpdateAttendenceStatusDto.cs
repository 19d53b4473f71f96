namespace AT.HRMS.AttendanceStatusess
{
    /// <summary>
    /// Input for creating or updating an attendance status.
    /// </summary>
    public class CreateUpdateAttendenceStatusDto
    {
        public string Name { get; set; } = string.Empty;
    }
}
