using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.VisitorTransaction.VisitorItems
{
    /// <summary>
    /// Item a visitor brings in, pointing to its visit by id.
    /// </summary>
    public class VisitorItem : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int VisitorTransactionId { get; set; }
        [StringLength(256)]
        public string Name { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
