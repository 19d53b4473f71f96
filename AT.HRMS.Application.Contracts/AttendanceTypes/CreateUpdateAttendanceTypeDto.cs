namespace AT.HRMS.AttendanceTypes
{
    /// <summary>
    /// Input for creating or updating an attendance type.
    /// </summary>
    public class CreateUpdateAttendanceTypeDto
    {
        public string Name { get; set; } = string.Empty;
    }
}
