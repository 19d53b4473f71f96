/*
 * Lookup list of employment type names, with an int Id and no audit or tenant fields.
 */
using Volo.Abp.Domain.Entities;

namespace AT.HRMS.Employee.EmploymentTypes
{
    public class EmploymentType : Entity<int>
    {
        public string Name { get; set; } = string.Empty;
    }
}
