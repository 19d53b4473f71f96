using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Loan.LoanApproves
{
    /// <summary>
    /// Repository of approved loans.
    /// </summary>
    public interface ILoanApprovedRepository : IRepository<LoanApproved, int>
    {
    }
}
