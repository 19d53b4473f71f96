/*
 * Serves Company rows by int key through ABP's generic EF Core repository on HRMSDbContext.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Organization.Companies;

public class EfCoreCompanyRepository : EfCoreRepository<HRMSDbContext, Company, int>, ICompanyRepository
{
    public EfCoreCompanyRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
