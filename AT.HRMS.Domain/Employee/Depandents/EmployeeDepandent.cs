using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Employee.Depandents
{
    /// <summary>
    /// Dependent of an employee, with the relation from the dependent relation lookup.
    /// </summary>
    public class EmployeeDepandent : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int EmployeeId { get; set; }
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
        public int DependentRelationId { get; set; }
        public Guid? TenantId { get; set; }
    }
}
