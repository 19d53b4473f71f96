/*
 * Links an employee to one skill by id, with an optional description of up to 250 characters; rows
 * are scoped to a tenant and audited by the ABP base.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Employee.Skills
{
    public class EmployeeSkill : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int SkillId { get; set; }
        public int EmployeeId { get; set; }
        [StringLength(250)]
        public string? Description { get; set; } 
        public Guid? TenantId { get; set; }

    }
}
