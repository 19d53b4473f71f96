/*
 * Generic ABP repository contract for overtime categories, keyed by int.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.OverTime.OverTimeCategories
{
    public interface IOvertimeCategoryRepository : IRepository<OvertimeCategory, int>
    {
    }
}
