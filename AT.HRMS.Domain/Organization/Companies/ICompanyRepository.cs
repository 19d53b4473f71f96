using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Organization.Companies
{
    /// <summary>
    /// Repository of companies.
    /// </summary>
    public interface ICompanyRepository : IRepository<Company, int>
    {
    }
}
