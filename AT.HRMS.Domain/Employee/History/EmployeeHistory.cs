/*
 * Records one earlier job of an employee: company, role name, period worked, last salary and
 * verification state, with the verifier id and time kept as optional fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Employee.History
{
    public class EmployeeHistory : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int EmployeeId { get; set; }
        [StringLength(250)]
        public string Name { get; set; } = string.Empty;
        [StringLength(250)]
        public string CompanyName { get; set; } = string.Empty;
        /// <summary>
        /// WorkFrom and WorkTo are non-nullable, so both dates must be given; nothing here checks
        /// their order.
        /// </summary>
        [DataType(DataType.Date)]
        public DateTime WorkFrom { get; set; }
        [DataType(DataType.Date)]
        public DateTime WorkTo { get; set; }
        [StringLength(250)]
        public string? Responsibilities { get; set; }
        /// <summary>
        /// decimal(10,2) keeps two decimals and at most eight digits before the point, so the
        /// largest storable salary is 99,999,999.99.
        /// </summary>
        [Column(TypeName = "decimal(10,2)")]
        public decimal LastSalary { get; set; }
        [DataType(DataType.Date)]
        public DateTime? ResignedAt { get; set; }
        public bool IsVerified { get; set; }
        public int? VerifiedBy { get; set; }
        public DateTime? VerifiedDateTime { get; set; }
        public int? DesignationId { get; set; }
        public Guid? TenantId { get; set; }
    }

}
