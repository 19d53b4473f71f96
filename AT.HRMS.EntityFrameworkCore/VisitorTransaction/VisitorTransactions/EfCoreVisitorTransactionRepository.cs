/*
 * Gives VisitorTransaction, keyed by int, ABP's stock EF Core repository on HRMSDbContext; the
 * constructor only hands the context to the base.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.VisitorTransaction.VisitorTransactions;

public class EfCoreVisitorTransactionRepository : EfCoreRepository<HRMSDbContext, VisitorTransaction, int>, IVisitorTransactionRepository
{
    public EfCoreVisitorTransactionRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
