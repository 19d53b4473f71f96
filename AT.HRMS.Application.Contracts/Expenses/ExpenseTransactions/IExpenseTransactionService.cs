using Volo.Abp.Application.Services;

namespace AT.HRMS.Expenses.ExpenseTransactions
{
    /// <summary>
    /// Create, read, update and delete of expense claims, and their approval.
    /// </summary>
    public interface IExpenseTransactionService : IApplicationService
    {
    }
}
