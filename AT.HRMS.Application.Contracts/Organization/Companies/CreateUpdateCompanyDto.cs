namespace AT.HRMS.Organization.Companies
{
    /// <summary>
    /// Input for creating or editing a company.
    /// </summary>
    public class CreateUpdateCompanyDto
    {
        public string CompanyCode { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public int CompanyTypeId { get; set; }
    }
}
