/*
 * Declares the payment method repository; no custom queries are added.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Expenses.PaymentMethods
{
    public interface IPaymentMethodRepository : IRepository<PaymentMethod, int>
    {
    }
}
