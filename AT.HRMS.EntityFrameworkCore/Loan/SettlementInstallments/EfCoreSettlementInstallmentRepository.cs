/*
 * Gives SettlementInstallment rows, keyed by int, the generic EF Core repository operations over
 * HRMSDbContext, with no queries of its own.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Loan.SettlementInstallments;

public class EfCoreSettlementInstallmentRepository : EfCoreRepository<HRMSDbContext, SettlementInstallment, int>, ISettlementInstallmentRepository
{
    public EfCoreSettlementInstallmentRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
