namespace AT.HRMS.Cities
{
    /// <summary>
    /// Input for creating or editing a city.
    /// </summary>
    public class CreateUpdateCityDto
    {
        public string Name { get; set; } = string.Empty;
    }
}
