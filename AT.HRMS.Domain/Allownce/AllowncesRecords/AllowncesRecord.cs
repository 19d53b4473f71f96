/*
 * Records an allowance paid to one employee in a department on a date, with an amount and a
 * required description. It is an audited, tenant-scoped aggregate root.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Allownce.AllowncesRecords
{
    public class AllowncesRecord : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [Required]
        public int EmployeeId { get; set; }

        [Required]
        public int DepartmentId { get; set; }

        [Required]
        [DataType(DataType.Date)]
        public DateTime TransactionDate { get; set; }

        /// <summary>
        /// Whole units only, because of decimal(18,0).
        /// </summary>
        [Required]
        [Column(TypeName = "decimal(18,0)")]
        public decimal Amount { get; set; }
        public Guid? TenantId { get; set; }

        /// <summary>
        /// With AllowEmptyStrings false, validation rejects empty or whitespace-only text. The
        /// string.Empty default therefore fails validation until real details are assigned.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        [StringLength(256)]
        public string Details { get; set; } = string.Empty;
    }
}
