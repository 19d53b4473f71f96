namespace AT.HRMS.Employee.EmploymentTypes
{
    /// <summary>
    /// Input for creating or editing an employment type.
    /// </summary>
    public class CreateUpdateEmploymentTypeDto
    {
        public string Name { get; set; } = string.Empty;
    }
}
