/*
 * Header for a handover of assets to one employee on a date, with an optional invoice number and
 * details of up to 150 characters. The allocated lines live in AssetsAllocationsItems, and each
 * line refers back through AssetsAllocationId.
 */
using AT.HRMS.AssetsManagement.AssetsAllocationsItems;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.AssetsManagement.AssetsAllocations
{
    public class AssetsAllocation : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int EmployeeId { get; set; }

        [StringLength(150)]
        public string Details { get; set; }

        [DataType(DataType.Date)]
        public DateTime TransactionDate { get; set; }
        public string InvoiceNumber { get; set; }
        public Guid? TenantId { get; set; }
        /// <summary>
        /// Not initialized, so this stays null until it is loaded or assigned.
        /// </summary>
        public ICollection<AssetsAllocationsItem> AssetsAllocationsItems { get; set; }
    }
}
