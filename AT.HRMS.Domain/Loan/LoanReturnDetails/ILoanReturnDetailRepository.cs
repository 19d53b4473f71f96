using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Loan.LoanReturnDetails
{
    /// <summary>
    /// Repository of loan return detail lines.
    /// </summary>
    public interface ILoanReturnDetailRepository : IRepository<LoanReturnDetail, int>
    {
    }
}
