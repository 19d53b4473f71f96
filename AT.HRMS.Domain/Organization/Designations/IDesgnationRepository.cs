using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Organization.Designations
{
    /// <summary>
    /// Repository of designations.
    /// </summary>
    public interface IDesgnationRepository : IRepository<Designation, int>
    {
    }
}
