/*
 * Repository for AssetsAllocationsItem entities with int keys; adds no members.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.AssetsManagement.AssetsAllocationsItems
{
    public interface IAssetsAllocationsItemRepository : IRepository<AssetsAllocationsItem, int>
    {
    }
}
