/*
 * Repository for AssetsAllocation entities with int keys; adds no members.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.AssetsManagement.AssetsAllocations
{
    public interface IAssetsAllocationRepository : IRepository<AssetsAllocation, int>
    {
    }
}
