/*
 * Serves PaymentMethod rows by int key through ABP's generic EF Core repository on HRMSDbContext,
 * unextended.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Expenses.PaymentMethods;

public class EfCorePaymentMethodRepository : EfCoreRepository<HRMSDbContext, PaymentMethod, int>, IPaymentMethodRepository
{
    public EfCorePaymentMethodRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
