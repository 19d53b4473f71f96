using Volo.Abp.Domain.Entities;
using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.AssetsManagement.VehicleTypes
{
    /// <summary>
    /// Shared lookup of vehicle kinds, not split by tenant.
    /// </summary>
    public class VehicleType : Entity<int>
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
    }
}
