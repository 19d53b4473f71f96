/*
 * Repository for AssetsClearance entities with int keys; adds no members.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.AssetsManagement.AssetsClearance
{
    public interface IAssetsClearanceRepository : IRepository<AssetsClearance, int>
    {
    }
}
