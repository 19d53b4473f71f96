using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Loan.LoanApprovals
{
    /// <summary>
    /// Repository of loan approvals.
    /// </summary>
    public interface ILoanApprovalRepository : IRepository<LoanApproval, int>
    {
    }
}
