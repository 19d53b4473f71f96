using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Loan.SettlementInstallments
{
    /// <summary>
    /// Repository of installment settlements.
    /// </summary>
    public interface ISettlementInstallmentRepository : IRepository<SettlementInstallment, int>
    {
    }
}
