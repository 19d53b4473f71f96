/*
 * Implements IAdvancePaymentRepository with ABP's EF Core repository over HRMSDbContext; the
 * constructor only passes the context to the base.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Advance_Amounts.Advance_Payment;

public class EfCoreAdvancePaymentRepository : EfCoreRepository<HRMSDbContext, AdvancePayment, int>, IAdvancePaymentRepository
{
    public EfCoreAdvancePaymentRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
