using Volo.Abp.Application.Services;

namespace AT.HRMS.AssetsManagement.AssetsInventories
{
    /// <summary>
    /// Create, read, update and delete of inventory items.
    /// </summary>
    public interface IAssetsInventoryService : IApplicationService
    {
    }
}
