using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Loan.LoanApplications
{
    /// <summary>
    /// Repository of loan applications.
    /// </summary>
    public interface ILoanApplicationRepository : IRepository<LoanApplication, int>
    {
    }
}
