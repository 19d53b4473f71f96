/*
 * Gives SettlementInstallmentDetail rows, keyed by int, the generic EF Core repository operations
 * over HRMSDbContext, with no queries of its own.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Loan.SettlementInstallmentDetails;

public class EfCoreSettlementInstallmentDetailsRepository : EfCoreRepository<HRMSDbContext, SettlementInstallmentDetail, int>, ISettlementInstallmentDetailsRepository
{
    public EfCoreSettlementInstallmentDetailsRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
