/*
 * Gives ExpenseTransaction rows, keyed by int, the generic EF Core repository operations over
 * HRMSDbContext, adding no queries.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Expenses.ExpenseTransactions;

public class EfCoreExpenseTransactionRepository : EfCoreRepository<HRMSDbContext, ExpenseTransaction, int>, IExpenseTransactionRepository
{
    public EfCoreExpenseTransactionRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
