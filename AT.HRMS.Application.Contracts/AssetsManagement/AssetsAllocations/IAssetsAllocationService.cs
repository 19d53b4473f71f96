using Volo.Abp.Application.Services;

namespace AT.HRMS.AssetsManagement.AssetsAllocations
{
    /// <summary>
    /// Create, read, update and delete of asset handovers.
    /// </summary>
    public interface IAssetsAllocationService : IApplicationService
    {
    }
}
