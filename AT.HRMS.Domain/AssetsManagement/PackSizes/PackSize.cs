using Volo.Abp.Domain.Entities;
using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.AssetsManagement.PackSizes
{
    /// <summary>
    /// Shared lookup of pack sizes, not split by tenant.
    /// </summary>
    public class PackSize : Entity<int>
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
    }
}
