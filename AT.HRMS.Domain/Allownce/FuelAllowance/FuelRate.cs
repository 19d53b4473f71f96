/*
 * Stores a fuel allowance rate for a month and year as separate ids, alongside a full transaction
 * date and a two-decimal amount. Nothing here checks that the date falls in that month or year.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Allownce.FuelAllowance;

public class FuelRate : FullAuditedAggregateRoot<int>, IMultiTenant
{
    [Required]
    [DataType(DataType.Date)]
    public DateTime TransactionDate { get; set; }

    [Required]
    public int MonthId { get; set; }

    [Required]
    public int YearId { get; set; }

    [Required]
    [Column(TypeName = "decimal(18,2)")]
    public decimal Amount { get; set; }
    public Guid? TenantId { get; set; }
}
