using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;

namespace AT.HRMS.Employee.BloodGroups
{
    /// <summary>
    /// Shared lookup of blood groups.
    /// </summary>
    public class EmployeeBloodGroup : Entity<int>
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
    }
}
