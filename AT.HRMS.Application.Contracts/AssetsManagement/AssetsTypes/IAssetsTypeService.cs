using Volo.Abp.Application.Services;

namespace AT.HRMS.AssetsManagement.AssetsTypes
{
    /// <summary>
    /// Create, read, update and delete of asset types.
    /// </summary>
    public interface IAssetsTypeService : IApplicationService
    {
    }
}
