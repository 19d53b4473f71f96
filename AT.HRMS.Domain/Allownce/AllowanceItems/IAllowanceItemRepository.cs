/*
 * Repository for AllowanceItem entities with int keys; adds no members.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Allownce.AllowanceItems
{
    public interface IAllowanceItemRepository : IRepository<AllowanceItem, int>
    {
    }
}
