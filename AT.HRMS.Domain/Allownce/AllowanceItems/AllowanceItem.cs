/*
 * Holds one allowance amount of a given allowance type, attached to an employee benefit through
 * EmployeeBenifitId and its navigation.
 */
using AT.HRMS.Employee.Benifits;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Allownce.AllowanceItems
{
    public class AllowanceItem : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int EmployeeBenifitId { get; set; }
        public int AllowanceTypeId { get; set; }

        /// <summary>
        /// decimal(18,2) keeps two fractional digits, unlike the whole-unit advance amounts.
        /// </summary>
        [Column(TypeName = "decimal(18,2)")]
        public decimal Amount { get; set; }
        public Guid? TenantId { get; set; }
        public EmployeeBenifit EmployeeBenifit { get; set; }
    }
}
