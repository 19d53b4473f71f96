namespace AT.HRMS.SalaryTypes
{
    /// <summary>
    /// Input for creating or editing a salary type.
    /// </summary>
    public class CreateUpdateSalaryTypeDto
    {
        public string Name { get; set; } = string.Empty;
    }
}
