using Volo.Abp.Application.Services;

namespace AT.HRMS.Loan.LoanApprovals
{
    /// <summary>
    /// Loan approvals and loan application status changes.
    /// </summary>
    public interface ILoanApprovalService : IApplicationService
    {
    }
}
