namespace AT.HRMS.Organization.BranchInformation.Branches
{
    /// <summary>
    /// Input for creating or editing a branch; the service sets BranchCode itself.
    /// </summary>
    public class CreateUpdateBranchDto
    {
        public string BranchCode { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
    }
}
