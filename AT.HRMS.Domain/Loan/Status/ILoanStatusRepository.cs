using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Loan.Status
{
    /// <summary>
    /// Repository of loan statuses.
    /// </summary>
    public interface ILoanStatusRepository : IRepository<LoanStatus, int>
    {
    }
}
