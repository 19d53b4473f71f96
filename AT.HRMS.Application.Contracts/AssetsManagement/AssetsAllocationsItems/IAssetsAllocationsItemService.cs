using Volo.Abp.Application.Services;

namespace AT.HRMS.AssetsManagement.AssetsAllocationsItems
{
    /// <summary>
    /// Create, read, update and delete of allocated asset lines.
    /// </summary>
    public interface IAssetsAllocationsItemService : IApplicationService
    {
    }
}
