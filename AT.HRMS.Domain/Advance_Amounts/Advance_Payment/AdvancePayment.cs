/*
 * Records a single advance paid to one employee within a department on a given date, with an
 * amount, optional invoice number and free-text details. It is kept as an audited aggregate root
 * scoped to a tenant.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Advance_Amounts.Advance_Payment
{
    public class AdvancePayment : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [Required]
        public int EmployeeId { get; set; }

        [Required]
        public int DepartmentId { get; set; }

        /// <summary>
        /// Has no Required or length attribute, unlike the other text and key fields here.
        /// </summary>
        public string InvoiceNumber { get; set; }

        [Required]
        [DataType(DataType.Date)]
        public DateTime TransactionDate { get; set; }

        /// <summary>
        /// decimal(18,0) stores whole units only, so any fractional part of an advance is not kept
        /// in the column.
        /// </summary>
        [Required]
        [Column(TypeName = "decimal(18,0)")]
        public decimal Amount { get; set; }
        public Guid? TenantId { get; set; }

        [StringLength(256)]
        public string Details { get; set; } = string.Empty;
    }
}
