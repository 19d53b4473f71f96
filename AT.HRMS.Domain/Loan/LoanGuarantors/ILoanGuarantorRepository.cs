using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Loan.LoanGuarantors
{
    /// <summary>
    /// Repository of loan guarantors.
    /// </summary>
    public interface ILoanGuarantorRepository : IRepository<LoanGuarantor, int>
    {
    }
}
