using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Nationalities
{
    /// <summary>
    /// Repository of nationalities.
    /// </summary>
    public interface INationalityRepository : IRepository<Nationality, int>
    {
    }
}
