using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Employee.Educations
{
    /// <summary>
    /// Qualification an employee studied for, with its start and end dates.
    /// </summary>
    public class EmployeeEducation : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int EmployeeId { get; set; }
        public int EducationId { get; set; }
        [DataType(DataType.Date)]
        public DateTime? StartDate { get; set; }
        [DataType(DataType.Date)]
        public DateTime? EndDate { get; set; }
        public Guid? TenantId { get; set; }
    }
}
