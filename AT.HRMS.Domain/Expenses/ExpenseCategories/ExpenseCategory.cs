/*
 * Stores one itemised line of an expense transaction with a name, amount and note.
 * ExpenseTransactionId links it to the ExpenseTransaction whose ExpenseCategories collection holds
 * it.
 */
using AT.HRMS.Expenses.ExpenseTransactions;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Expenses.ExpenseCategories
{
    public class ExpenseCategory : FullAuditedAggregateRoot<int>,IMultiTenant
    {
        public int ExpenseTransactionId { get; set; }
        [Required]
        [StringLength(256)]
        public string Name { get; set; } = string.Empty;
        [Required]
        [Column(TypeName = "decimal(18,2)")]
        public decimal Amount { get; set; }
        [Required]
        [StringLength(1024)]
        public string Note { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
        
        /// <summary>
        /// Because this navigation is not mapped, EF never loads or saves it; the link exists only
        /// through ExpenseTransactionId.
        /// </summary>
        [NotMapped]
        public ExpenseTransaction ExpenseTransaction { get; set; }
    }
}
