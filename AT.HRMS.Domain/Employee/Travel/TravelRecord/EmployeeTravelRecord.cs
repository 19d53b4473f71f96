/*
 * Stores one trip for an employee: purpose, route, dates, budget, an optional attachment string
 * and the travel way id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Employee.Travel.TravelRecord
{
    public class EmployeeTravelRecord : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        /// <summary>
        /// Name through TravelTo have no StringLength, so their columns have no length limit.
        /// </summary>
        public int EmployeeId { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Purpose { get; set; } = string.Empty;
        public string Details { get; set; } = string.Empty;
        public string TravelFrom { get; set; } = string.Empty;
        public string TravelTo { get; set; } = string.Empty;
        /// <summary>
        /// decimal(18,0) keeps no fractional digits, so a budget of 1500.75 loses its .75 when it
        /// is stored.
        /// </summary>
        [Column(TypeName ="decimal(18,0)")]
        public decimal? TravelBudget { get; set; }
        [DataType(DataType.Date)]
        public DateTime? TravelDate { get; set; }
        [DataType(DataType.Date)]
        public DateTime? ReturnDate { get; set; }
        public string? Attachment { get; set; }
        public int TravelWayId { get; set; }
        public Guid? TenantId { get; set; }
    }
}
