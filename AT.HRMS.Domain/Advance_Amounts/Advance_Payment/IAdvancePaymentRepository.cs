using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Advance_Amounts.Advance_Payment
{
    /// <summary>
    /// Repository of advance payments.
    /// </summary>
    public interface IAdvancePaymentRepository : IRepository<AdvancePayment, int>
    {
    }
}
