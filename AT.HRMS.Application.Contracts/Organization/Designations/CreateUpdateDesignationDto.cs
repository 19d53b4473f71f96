namespace AT.HRMS.Organization.Designations
{
    /// <summary>
    /// Input for creating or editing a designation.
    /// </summary>
    public class CreateUpdateDesignationDto
    {
        public string Name { get; set; } = string.Empty;
        public int DesignationTypeId { get; set; }
        public int ParentDesignationId { get; set; }
        public int ReportingTo { get; set; }
    }
}
