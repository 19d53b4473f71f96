namespace AT.HRMS.Allownce.AllowanceTypes
{
    /// <summary>
    /// Input for creating or updating an allowance type.
    /// </summary>
    public class CreateUpdateAllowanceTypeDto
    {
        public string Name { get; set; } = string.Empty;
        public string Details { get; set; }
    }
}
