namespace AT.HRMS.LeaveSetting.Type
{
    /// <summary>
    /// Input for creating or updating a leave type.
    /// </summary>
    public class CreateUpdateLeaveTypeDto
    {
        public string Name { get; set; } = string.Empty;
        public string? Detail { get; set; }
        public bool AccruedFlag { get; set; }
        public bool CarriedForwed { get; set; }
        public int TotalApprovals { get; set; }
    }
}
