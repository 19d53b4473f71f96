using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Loan.LoanReturns
{
    /// <summary>
    /// Repository of loan returns.
    /// </summary>
    public interface ILoanReturnRepository : IRepository<LoanReturn, int>
    {
    }
}
