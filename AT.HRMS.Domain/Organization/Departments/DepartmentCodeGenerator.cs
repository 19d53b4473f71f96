namespace AT.HRMS.Organization.Departments
{
    /// <summary>
    /// Prefix of the generated department codes, e.g. "DEP01".
    /// </summary>
    public static class DepartmentCodeGenerator
    {
        public const string Prefix = "DEP";
    }
}
