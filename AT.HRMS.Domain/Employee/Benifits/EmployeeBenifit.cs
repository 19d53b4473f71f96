using System;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Employee.Benifits
{
    /// <summary>
    /// Benefit granted to an employee, which allowance items refer to.
    /// </summary>
    public class EmployeeBenifit : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int EmployeeId { get; set; }
        public int BankDetailId { get; set; }
        public decimal SocialSecurity { get; set; }
        public decimal ProvidentFund { get; set; }
        public Guid? TenantId { get; set; }
    }
}
