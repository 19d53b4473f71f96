/*
 * Declares the fine amount repository, relying on ABP's generic CRUD.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.FineManagement.FineAmounts
{
    public interface IFineAmountRepository : IRepository<FineAmount, int>
    {
    }
}
