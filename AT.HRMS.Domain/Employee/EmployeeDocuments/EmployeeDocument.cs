/*
 * Holds one document entry for an employee, tied by integer ids to the employee and a document
 * type; the ABP base adds the Id, audit and soft-delete fields, and IMultiTenant scopes rows by
 * TenantId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Employee.EmployeeDocuments
{
    public class EmployeeDocument : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int EmployeeId { get; set; }
        public int DocumentTypeId { get; set; }
        [DataType(DataType.Date)]
        public DateTime? ValidUntill { get; set; }
        public string Description { get; set; } = string.Empty;
        /// <summary>
        /// MinimumLength is enforced only by validation; the column length comes from the maximum
        /// of 10.
        /// </summary>
        [StringLength(10, MinimumLength = 7)]
        public string? NTN { get; set; } = string.Empty;
        [StringLength(800)]
        public string? Details { get; set; }
        [StringLength(200)]
        public string? Attachment { get; set; }
        public Guid? TenantId { get; set; }
    }
}
