using Volo.Abp.Application.Services;

namespace AT.HRMS.Advance_Amounts.Advance_Payment
{
    /// <summary>
    /// Advance payments and their ledger entries.
    /// </summary>
    public interface IAdvancePaymentService : IApplicationService
    {
    }
}
