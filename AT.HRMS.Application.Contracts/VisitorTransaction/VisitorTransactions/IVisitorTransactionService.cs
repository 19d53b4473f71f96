using Volo.Abp.Application.Services;

namespace AT.HRMS.VisitorTransaction.VisitorTransactions
{
    /// <summary>
    /// Create, read, update and delete of visits.
    /// </summary>
    public interface IVisitorTransactionService : IApplicationService
    {
    }
}
