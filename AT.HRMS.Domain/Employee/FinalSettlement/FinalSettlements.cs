/*
 * Stores an employee's final settlement with its date, total, remarks and invoice number, and owns
 * the department clearance rows that point back to it through FinalSettlementsId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Employee.FinalSettlement
{
    public class FinalSettlements : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int EmployeeId { get; set; }
        public DateTime SettlementDate { get; set; }
        /// <summary>
        /// TotalAmount is stored as given; nothing here sums it from the clearances.
        /// </summary>
        public decimal TotalAmount { get; set; }
        public string Remarks { get; set; } = string.Empty;
        public string InvoiceNo { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
        public ICollection<DepartmentClearances> DepartmentClearances { get; set; }
    }
}
