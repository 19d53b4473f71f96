using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Loan.SettlementInstallmentDetails
{
    /// <summary>
    /// Repository of installment settlement detail lines.
    /// </summary>
    public interface ISettlementInstallmentDetailsRepository : IRepository<SettlementInstallmentDetail, int>
    {
    }
}
