namespace AT.HRMS.OverTime.OverTimeCategories
{
    /// <summary>
    /// Input for creating or updating an overtime category.
    /// </summary>
    public class CreateUpdateOvertimeCategoryDto
    {
        public string Name { get; set; } = string.Empty;
    }
}
