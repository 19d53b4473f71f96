using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.BankDetails
{
    /// <summary>
    /// Repository of bank details.
    /// </summary>
    public interface IBankDetailRepository : IRepository<BankDetail, int>
    {
    }
}
