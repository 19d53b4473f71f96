using Volo.Abp.Domain.Entities;
using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.DependentRelations
{
    /// <summary>
    /// Shared lookup for how a dependent is related to an employee.
    /// </summary>
    public class DepandentRelation : Entity<int>
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
    }
}
