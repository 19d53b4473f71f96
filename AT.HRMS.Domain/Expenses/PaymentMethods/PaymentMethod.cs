/*
 * Named payment methods, kept per tenant with ABP auditing and soft delete; expense transactions
 * refer to them through PaymentMethodId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Expenses.PaymentMethods
{
    public class PaymentMethod : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(256)]
        public string Name { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
