/*
 * Models a bulk advance batch as one AdvanceBulk header per department and transaction date that
 * owns BulkDetail rows, each giving an employee's earnings, attendance and amount. Details point
 * back to their header through AdvanceBulkId and the AdvanceBulk navigation. The header is an
 * audited, tenant-scoped aggregate root, while details are plain entities with no audit or tenant
 * fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.AdvanceBulks
{
    public class AdvanceBulk : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [Required]
        public int DepartmentId { get; set; }

        [Required]
        [DataType(DataType.Date)]
        public DateTime TransactionDate { get; set; }
        /// <summary>
        /// Mapped as decimal(18,0), so the column keeps whole units only. TotalAmount is stored as
        /// given, because nothing here sums the detail amounts into it.
        /// </summary>
        [Column(TypeName = "decimal(18,0)")]
        public decimal TotalAmount { get; set; }
        public Guid? TenantId { get; set; }

        [StringLength(256)]
        public string Details { get; set; } = string.Empty;

        public string InvoiceNo { get; set; } = string.Empty;

        public virtual ICollection<BulkDetail> BulkDetails { get; set; }
    }
    public class BulkDetail : Entity<int>
    {
        /// <summary>
        /// Foreign key to the owning AdvanceBulk, matching the BulkDetails collection on the
        /// header.
        /// </summary>
        public int AdvanceBulkId { get; set; }
        public int EmployeeId { get; set; }
        public decimal Earnings { get; set; }
        public int Attendance { get; set; }
        /// <summary>
        /// No column type is set here, so precision follows the mapping defaults rather than the
        /// header's decimal(18,0).
        /// </summary>
        public decimal Amount { get; set; }

        public virtual AdvanceBulk AdvanceBulk { get; set; }
    }
}
