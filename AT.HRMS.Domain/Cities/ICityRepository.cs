using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Cities
{
    /// <summary>
    /// Repository of cities.
    /// </summary>
    public interface ICityRepository : IRepository<City, int>
    {
    }
}
