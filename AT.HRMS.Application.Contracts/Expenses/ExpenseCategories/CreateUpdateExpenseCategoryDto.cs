namespace AT.HRMS.Expenses.ExpenseCategories
{
    /// <summary>
    /// Input for an expense claim line.
    /// </summary>
    public class CreateUpdateExpenseCategoryDto
    {
        public int ExpenseTransactionId { get; set; }
        public string Name { get; set; } = string.Empty;
        public decimal Amount { get; set; }
        public string Note { get; set; } = string.Empty;
    }
}
