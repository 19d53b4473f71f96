/*
 * Gives AccountType rows, keyed by int, the generic EF Core repository operations over
 * HRMSDbContext, adding no queries.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Organization.ChartOfAccounts.AccountTypes;

public class EfCoreAccountTypeRepository : EfCoreRepository<HRMSDbContext, AccountType, int>, IAccountTypeRepository
{
    public EfCoreAccountTypeRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
