/*
 * Generic ABP repository contract for visitor items, keyed by int.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.VisitorTransaction.VisitorItems
{
    public interface IVisitorItemRepository : IRepository<VisitorItem, int>
    {
    }
}
