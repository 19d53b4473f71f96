using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Loan.LoanInstallments
{
    /// <summary>
    /// Repository of loan installments.
    /// </summary>
    public interface ILoanInstallmentRepository : IRepository<LoanInstallment, int>
    {
    }
}
