namespace AT.HRMS.VisitorTransaction.VisitorTypes
{
    /// <summary>
    /// Input for creating or renaming a visitor type.
    /// </summary>
    public class CreateUpdateVisitorTypeDto
    {
        public string Name { get; set; } = string.Empty;
    }
}
