namespace AT.HRMS.LeaveSetting.Policy
{
    /// <summary>
    /// Input for creating or updating a leave policy.
    /// </summary>
    public class CreateUpdateLeavePolicyDto
    {
        public string Name { get; set; } = string.Empty;
        public int LeaveTypeId { get; set; }
        public int DepartmentId { get; set; }
        public int MonthlyAllowedLeave { get; set; }
        public int YearlyAllowedLeave { get; set; }
        public bool AccruedFlag { get; set; }
        public int RequiredApprovals { get; set; }
    }
}
