using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.CurrencyTypes
{
    /// <summary>
    /// Repository of currency types.
    /// </summary>
    public interface ICurrencyTypeRepository : IRepository<CurrencyType, int>
    {
    }
}
