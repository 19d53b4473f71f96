/*
 * Records a fixed-amount fine against an employee and department, with details, a transaction date
 * and an invoice number, scoped to a tenant.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.FineManagement.FineAmounts
{
    public class FineAmount : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
        [Required]
        public int EmployeeId { get; set; }
        [Required]
        public int DepartmentId { get; set; }
        /// <summary>
        /// Details has [Required] but no initializer, so a new instance holds null and fails
        /// validation until it is set.
        /// </summary>
        [Required]
        [StringLength(512)]
        public string Details { get; set; }
        [Required]
        [Column(TypeName = "decimal(18,2)")]
        public decimal Amount { get; set; }
        [Required]
        [DataType(DataType.Date)]
        public DateTime TransactionDate { get; set; }
        public string InvoiceNumber { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
