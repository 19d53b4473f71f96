/*
 * Gives ExpenseCategory rows, keyed by int, the generic EF Core repository operations over
 * HRMSDbContext, adding no queries.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Expenses.ExpenseCategories;

public class EfCoreExpenseCategoryRepository : EfCoreRepository<HRMSDbContext, ExpenseCategory, int>, IExpenseCategoryRepository
{
    public EfCoreExpenseCategoryRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
