/*
 * A clearance header for one employee on a date, with an invoice number and details. It groups the
 * allocation items whose AssetsClearanceId points to it, which links returned assets back to their
 * original allocations.
 */
using AT.HRMS.AssetsManagement.AssetsAllocationsItems;
using System;
using System.Collections.Generic;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.AssetsManagement.AssetsClearance
{
    public class AssetsClearance : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int EmployeeId { get; set; }
        /// <summary>
        /// Has no length limit, unlike the 150-character details on an allocation.
        /// </summary>
        public string Details
        {
            get; set;
        }
        public DateTime TransactionDate { get; set; }
        public string InvoiceNumber { get; set; }
        public Guid? TenantId { get; set; }

        public ICollection<AssetsAllocationsItem> AssetsAllocationsItems { get; set; }
    }
}
