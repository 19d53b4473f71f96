/*
 * Declares the expense transaction repository with only generic CRUD members.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Expenses.ExpenseTransactions
{
    public interface IExpenseTransactionRepository : IRepository<ExpenseTransaction, int>
    {
    }
}
