/*
 * Declares the asset inventory repository; it adds nothing beyond ABP's generic int-keyed CRUD.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.AssetsManagement.AssetsInventories
{
    public interface IAssetsInventoryRepository : IRepository<AssetsInventory, int>
    {
    }
}
