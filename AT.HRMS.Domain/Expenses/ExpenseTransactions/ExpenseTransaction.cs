/*
 * Records an expense for an employee: payment method, optional currency id, date, amount, payee,
 * reference, receipt and two extra attachment strings, plus an approval status and the approving
 * user. Its itemised lines are the ExpenseCategory rows in ExpenseCategories, matched through
 * their ExpenseTransactionId.
 */
using AT.HRMS.Expenses.ExpenseCategories;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Expenses.ExpenseTransactions
{
    public class ExpenseTransaction : FullAuditedAggregateRoot<int>,IMultiTenant
    {
        [StringLength(256)]
        public string Name { get; set; } = string.Empty;
        public int EmployeeId { get; set; }
        public int PaymentMethodId { get; set; }
        public int? CueeencyId { get; set; }
        [DataType(DataType.Date)]
        public DateTime TransactionDate { get; set; }
        /// <summary>
        /// Amount is nullable and stored with two decimals; nothing here sums it from the category
        /// amounts.
        /// </summary>
        [Column(TypeName = "decimal(18,2)")]
        public decimal? Amount { get; set; }
        [StringLength(255)]
        public string TransactionRefference { get; set; } = string.Empty;
        [StringLength(255)]
        public string Payee { get; set; } = string.Empty;
        [StringLength(1024)]
        public string Note { get; set; } = string.Empty;
        [StringLength(255)]
        public string ReceiptUrl { get; set; } = string.Empty;
        [StringLength(255)]
        public string OtherAttachment1 { get; set; } = string.Empty;
        [StringLength(255)]
        public string OtherAttachment2 { get; set; } = string.Empty;
        /// <summary>
        /// ApprovalStatus is a plain int and ApprovalUser is a non-nullable Guid, so a row with no
        /// approver set holds Guid.Empty.
        /// </summary>
        public int ApprovalStatus { get; set; }
        public Guid ApprovalUser { get; set; }
        public string InvoiceNumber { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
        public ICollection<ExpenseCategory> ExpenseCategories { get; set; }
    }
}
