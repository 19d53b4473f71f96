using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Loan.LoanTypes
{
    /// <summary>
    /// Repository of loan types.
    /// </summary>
    public interface ILoanTypeRepository : IRepository<LoanType, int>
    {
    }
}
