/*
 * Declares the expense category repository, inheriting CRUD and adding nothing.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Expenses.ExpenseCategories
{
    public interface IExpenseCategoryRepository : IRepository<ExpenseCategory, int>
    {
    }
}
