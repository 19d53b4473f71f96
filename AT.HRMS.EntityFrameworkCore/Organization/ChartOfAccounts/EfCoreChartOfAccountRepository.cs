/*
 * Gives ChartOfAccount rows, keyed by int, the generic EF Core repository operations over
 * HRMSDbContext, adding no queries.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Organization.ChartOfAccounts;

public class EfCoreChartOfAccountRepository : EfCoreRepository<HRMSDbContext, ChartOfAccount, int>, IChartOfAccountRepository
{
    public EfCoreChartOfAccountRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
