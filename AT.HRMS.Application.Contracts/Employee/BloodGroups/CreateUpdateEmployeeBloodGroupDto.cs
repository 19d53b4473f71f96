namespace AT.HRMS.Employee.BloodGroups
{
    /// <summary>
    /// Input for creating or editing a blood group.
    /// </summary>
    public class CreateUpdateEmployeeBloodGroupDto
    {
        public string Name { get; set; } = string.Empty;
    }
}
