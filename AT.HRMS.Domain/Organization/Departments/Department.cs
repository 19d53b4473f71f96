/*
 * Department record for one tenant. ABP's full-audited base adds soft delete and creation, change
 * and deletion audit fields, and IMultiTenant lets ABP filter queries to the current tenant.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Organization.Departments
{
    /// <summary>
    /// Department of a tenant, optionally under a parent department, with its generated code.
    /// </summary>
    public class Department : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        /// <summary>
        /// Capped at 50 characters; EF Core also uses the attribute as the column length.
        /// </summary>
        [StringLength(50)]
        public string Code { get; set; } = string.Empty;
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        public string Details { get; set; } = string.Empty;
        [StringLength(50)]
        public string Phone { get; set; } = string.Empty;
        [StringLength(50)]
        public string Extension { get; set; } = string.Empty;
        public int MinStrenght { get; set; }
        public int MaxStrenght { get; set; }
        /// <summary>
        /// Not nullable, so a department with no assigned head keeps 0.
        /// </summary>
        public int HeadId { get; set; }
        public int? ParentDepartmentId { get; set; }
        public bool IsActive { get; set; }
        public Guid? TenantId { get; set; }
    }
}
