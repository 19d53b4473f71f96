using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Organization.Companies
{
    /// <summary>
    /// Company as returned to clients, with the name of its company type.
    /// </summary>
    public class CompanyDto : EntityDto<int>
    {
        public string? CompanyCode { get; set; }
        public string? Name { get; set; }
        public int CompanyTypeId { get; set; }
        public string? CompanyTypeName { get; set; }
    }
}
