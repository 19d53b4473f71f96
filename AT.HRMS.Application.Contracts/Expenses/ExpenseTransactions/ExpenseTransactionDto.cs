/*
 * Shapes an expense claim for callers, with its lines nested in ExpenseCategoryDto; that list
 * starts empty, not null, on a new instance.
 */
using System;
using System.Collections.Generic;
using AT.HRMS.Expenses.ExpenseCategories;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Expenses.ExpenseTransactions
{
    /// <summary>
    /// Expense claim as shown to clients, with the employee's name and its lines.
    /// </summary>
    public class ExpenseTransactionDto : EntityDto<int>
    {
        public int EmployeeId { get; set; }
        public string? EmployeeName { get; set; }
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
        /// <summary>
        /// ApprovalStatus, ApprovalUser and InvoiceNumber appear here but not in
        /// CreateUpdateExpenseTransactionDto, so callers can read them but cannot send them through
        /// that input.
        /// </summary>
        public int ApprovalStatus { get; set; }
        public Guid ApprovalUser { get; set; }
        public string InvoiceNumber { get; set; } = string.Empty;
        /// <summary>
        /// The lines are named like their element type here but ExpenseCategories in the input DTO,
        /// so the property name differs between reading and writing.
        /// </summary>
        public List<ExpenseCategoryDto> ExpenseCategoryDto { get; set; } = new();
    }
}
