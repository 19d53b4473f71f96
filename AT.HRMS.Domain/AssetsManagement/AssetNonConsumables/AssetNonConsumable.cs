/*
 * A named non-consumable asset linked to its asset type by id. It is a plain entity with no audit
 * or tenant fields.
 */
using Volo.Abp.Domain.Entities;

namespace AT.HRMS.AssetsManagement.AssetNonConsumables
{
    public class AssetNonConsumable:Entity<int>
    {
        public int AssetsTypeId { get; set; }
        public string Name { get; set; } = string.Empty;

    }
}
