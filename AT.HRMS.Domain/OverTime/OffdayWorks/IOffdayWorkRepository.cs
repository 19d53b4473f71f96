/*
 * Generic ABP repository contract for off-day work rows, keyed by int.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.OverTime.OffdayWorks
{
    public interface IOffdayWorkRepository : IRepository<OffdayWork, int>
    {
    }
}
