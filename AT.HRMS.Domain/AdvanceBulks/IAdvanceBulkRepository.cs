using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.AdvanceBulks
{
    /// <summary>
    /// Repository of bulk advances.
    /// </summary>
    public interface IAdvanceBulkRepository : IRepository<AdvanceBulk, int>
    {
    }
}
