/*
 * Generic ABP repository contract for visitor transactions, keyed by int.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.VisitorTransaction.VisitorTransactions
{
    public interface IVisitorTransactionRepository : IRepository<VisitorTransaction, int>
    {
    }
}
