namespace AT.HRMS.Nationalities
{
    /// <summary>
    /// Input for creating or editing a nationality.
    /// </summary>
    public class CreateUpdateNationalityDto
    {
        public string Name { get; set; } = string.Empty;
    }
}
