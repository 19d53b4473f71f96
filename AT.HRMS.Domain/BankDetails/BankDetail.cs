using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.BankDetails
{
    /// <summary>
    /// Bank account of an employee, pointing to a bank by id.
    /// </summary>
    public class BankDetail : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int EmployeeId { get; set; }
        public int BankId { get; set; }
        [StringLength(50)]
        public string? AccountNumber { get; set; }
        [StringLength(100)]
        public string? AccountName { get; set; }
        [StringLength(100)]
        public string? BranchName { get; set; }
        public Guid? TenantId { get; set; }
    }
}
