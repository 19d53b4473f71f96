/*
 * Declares the asset type repository, using only ABP's generic CRUD members.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.AssetsManagement.AssetsTypes
{
    public interface IAssetsTypeRepository : IRepository<AssetsType, int>
    {
    }
}
