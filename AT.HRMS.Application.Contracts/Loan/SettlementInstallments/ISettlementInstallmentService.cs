using Volo.Abp.Application.Services;

namespace AT.HRMS.Loan.SettlementInstallments
{
    /// <summary>
    /// Installment settlements.
    /// </summary>
    public interface ISettlementInstallmentService : IApplicationService
    {
    }
}
