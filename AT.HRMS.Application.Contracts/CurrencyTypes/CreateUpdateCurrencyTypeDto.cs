namespace AT.HRMS.CurrencyTypes
{
    /// <summary>
    /// Input for creating or editing a currency type.
    /// </summary>
    public class CreateUpdateCurrencyTypeDto
    {
        public string Name { get; set; } = string.Empty;
    }
}
