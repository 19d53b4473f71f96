/*
 * Records a time-based fine for an employee and department, storing the hours, an hourly rate and
 * the amount, together with an optional period and an invoice number.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.FineManagement.FineTimes
{
    public class FineTime : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
        [Required]
        public int EmployeeId { get; set; }
        [Required]
        public int DepartmentId { get; set; }
        [Required]
        [StringLength(256)]
        public string Details { get; set; } = string.Empty;
        [Required]
        [DataType(DataType.Date)]
        public DateTime TransactionDate { get; set; }
        /// <summary>
        /// Totalhour, RatePerHour and Amount each keep two fractional digits in the database.
        /// </summary>
        [Required]
        [Column(TypeName = "decimal(18,2)")]
        public decimal Totalhour { get; set; }
        [Required]
        [Column(TypeName = "decimal(18,2)")]
        public decimal RatePerHour { get; set; }
        /// <summary>
        /// Amount is stored separately and nothing here computes it, so 2.50 hours at 100.00 gives
        /// 250.00 only if the caller multiplies them.
        /// </summary>
        [Required]
        [Column(TypeName = "decimal(18,2)")]
        public decimal Amount { get; set; }
        [DataType(DataType.Date)]
        public DateTime? FromDate { get; set; }
        [DataType(DataType.Date)]
        public DateTime? EndDate { get; set; }
        public string InvoiceNumber { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
