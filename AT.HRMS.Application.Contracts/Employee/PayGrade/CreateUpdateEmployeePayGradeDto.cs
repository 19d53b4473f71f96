namespace AT.HRMS.Employee.PayGrade
{
    /// <summary>
    /// Input for creating or editing a pay grade.
    /// </summary>
    public class CreateUpdateEmployeePayGradeDto
    {
        public string Name { get; set; } = string.Empty;
    }
}
