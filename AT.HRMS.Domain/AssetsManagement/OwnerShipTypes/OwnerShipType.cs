using Volo.Abp.Domain.Entities;
using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.AssetsManagement.OwnerShipTypes
{
    /// <summary>
    /// Shared lookup of how an asset is held (owned, leased ...), not split by tenant.
    /// </summary>
    public class OwnerShipType : Entity<int>
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
    }
}
