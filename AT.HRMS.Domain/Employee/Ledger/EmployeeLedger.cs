/*
 * Stores one debit or credit line on an employee's account, dated and described by a type string
 * and a narration.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Employee.Ledger
{
    public class EmployeeLedger : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int EmployeeId { get; set; }
        public DateTime TransactionDate { get; set; }
        public string TransactionType { get; set; } = string.Empty;
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
        /// <summary>
        /// Balance is not stored, so it reads as 0 after loading unless code fills it from the
        /// Debit and Credit rows.
        /// </summary>
        [NotMapped]
        public decimal Balance { get; set; }
        public string Narration { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
