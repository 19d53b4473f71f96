namespace AT.HRMS.LeaveSetting.Status
{
    /// <summary>
    /// Input for creating or updating a leave status.
    /// </summary>
    public class CreateUpdateLeaveStatusDto
    {
        public string Name { get; set; } = string.Empty;
    }
}
