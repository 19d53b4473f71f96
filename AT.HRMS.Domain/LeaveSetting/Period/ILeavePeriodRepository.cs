using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.LeaveSetting.Period
{
    /// <summary>
    /// Repository of leave periods.
    /// </summary>
    public interface ILeavePeriodRepository : IRepository<LeavePeriod, int>
    {
    }
}
