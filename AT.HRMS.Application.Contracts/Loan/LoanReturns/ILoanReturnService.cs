using Volo.Abp.Application.Services;

namespace AT.HRMS.Loan.LoanReturns
{
    /// <summary>
    /// Loan returns and their ledger entries.
    /// </summary>
    public interface ILoanReturnService : IApplicationService
    {
    }
}
