using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.SalaryTypes
{
    /// <summary>
    /// Repository of salary types.
    /// </summary>
    public interface ISalaryTypeRepository : IRepository<SalaryType, int>
    {
    }
}
