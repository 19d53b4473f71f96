/*
 * Lookup list of pay grade names up to 50 characters, with an int Id and no audit or tenant
 * fields.
 */
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Domain.Entities.Auditing;
using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.Employee.PayGrades
{
    public class EmployeePayGrade : Entity<int>
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;

    }

}
