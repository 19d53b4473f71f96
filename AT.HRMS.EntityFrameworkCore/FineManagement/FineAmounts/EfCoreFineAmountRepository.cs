/*
 * Serves FineAmount rows by int key through ABP's generic EF Core repository on HRMSDbContext,
 * unextended.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.FineManagement.FineAmounts;

public class EfCoreFineAmountRepository : EfCoreRepository<HRMSDbContext, FineAmount, int>, IFineAmountRepository
{
    public EfCoreFineAmountRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
