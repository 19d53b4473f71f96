using Volo.Abp.Application.Services;

namespace AT.HRMS.Loan.LoanApproves
{
    /// <summary>
    /// Approved loan records.
    /// </summary>
    public interface ILoanApprovedService : IApplicationService
    {
    }
}
