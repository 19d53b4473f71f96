using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Expenses.ExpenseCategories
{
    /// <summary>
    /// Expense claim line as shown to clients.
    /// </summary>
    public class ExpenseCategoryDto : EntityDto<int>
    {
        public int ExpenseTransactionId { get; set; }
        public string Name { get; set; } = string.Empty;
        public decimal Amount { get; set; }
        public string Note { get; set; } = string.Empty;
    }
}
