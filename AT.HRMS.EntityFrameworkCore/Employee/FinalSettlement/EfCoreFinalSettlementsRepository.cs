/*
 * Gives FinalSettlements rows, keyed by int, the generic EF Core repository operations over
 * HRMSDbContext, adding no queries.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Employee.FinalSettlement;

public class EfCoreFinalSettlementsRepository : EfCoreRepository<HRMSDbContext, FinalSettlements, int>, IFinalSettlementsRepository
{
    public EfCoreFinalSettlementsRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
