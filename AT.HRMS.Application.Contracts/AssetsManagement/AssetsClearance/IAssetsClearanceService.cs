using Volo.Abp.Application.Services;

namespace AT.HRMS.AssetsManagement.AssetsClearance
{
    /// <summary>
    /// Create, read, update and delete of asset returns.
    /// </summary>
    public interface IAssetsClearanceService : IApplicationService
    {
    }
}
