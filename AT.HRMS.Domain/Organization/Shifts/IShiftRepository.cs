using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Organization.Shifts
{
    /// <summary>
    /// Repository of shifts.
    /// </summary>
    public interface IShiftRepository : IRepository<Shift, int>
    {
    }
}
