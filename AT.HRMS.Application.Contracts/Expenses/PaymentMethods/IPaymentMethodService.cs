using Volo.Abp.Application.Services;

namespace AT.HRMS.Expenses.PaymentMethods
{
    /// <summary>
    /// Create, read, update and delete of payment methods.
    /// </summary>
    public interface IPaymentMethodService : IApplicationService
    {
    }
}
