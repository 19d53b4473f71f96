/*
 * Generic ABP repository contract for visitor types, keyed by int.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.VisitorTransaction.VisitorTypes
{
    public interface IVisitorTypeRepository : IRepository<VisitorType, int>
    {
    }
}
