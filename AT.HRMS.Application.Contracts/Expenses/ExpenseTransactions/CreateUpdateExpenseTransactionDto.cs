using System;
using System.Collections.Generic;
using AT.HRMS.Expenses.ExpenseCategories;

namespace AT.HRMS.Expenses.ExpenseTransactions
{
    /// <summary>
    /// Input for an expense claim and its lines; the invoice number and approval are set by the service.
    /// </summary>
    public class CreateUpdateExpenseTransactionDto
    {
        public int EmployeeId { get; set; }
        public int PaymentMethodId { get; set; }
        public int? CueeencyId { get; set; }
        public DateTime TransactionDate { get; set; }
        public decimal? Amount { get; set; }
        public string TransactionRefference { get; set; } = string.Empty;
        public string Payee { get; set; } = string.Empty;
        public string Note { get; set; } = string.Empty;
        public string ReceiptUrl { get; set; } = string.Empty;
        public string OtherAttachment1 { get; set; } = string.Empty;
        public string OtherAttachment2 { get; set; } = string.Empty;
        public List<CreateUpdateExpenseCategoryDto> ExpenseCategories { get; set; } = new();
    }
}
