using Volo.Abp.Application.Services;

namespace AT.HRMS.Loan.LoanApplications
{
    /// <summary>
    /// Loan applications with their installments and ledger entries.
    /// </summary>
    public interface ILoanApplicationService : IApplicationService
    {
    }
}
