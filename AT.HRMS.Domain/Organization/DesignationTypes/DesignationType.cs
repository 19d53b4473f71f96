using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;

namespace AT.HRMS.Organization.DesignationTypes
{
    /// <summary>
    /// Shared lookup of designation types.
    /// </summary>
    public class DesignationType : Entity<int>
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
    }
}
