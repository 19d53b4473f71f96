/*
 * Lookup list of employee status names, holding only an int Id and a name.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;

namespace AT.HRMS.Employee.States
{
    public class EmployeeStatus : Entity<int>
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
    }

}
