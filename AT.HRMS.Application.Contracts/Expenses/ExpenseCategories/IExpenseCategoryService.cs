using Volo.Abp.Application.Services;

namespace AT.HRMS.Expenses.ExpenseCategories
{
    /// <summary>
    /// Create, read, update and delete of expense claim lines.
    /// </summary>
    public interface IExpenseCategoryService : IApplicationService
    {
    }
}
