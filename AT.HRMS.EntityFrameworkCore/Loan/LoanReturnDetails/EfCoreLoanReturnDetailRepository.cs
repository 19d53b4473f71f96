/*
 * Gives LoanReturnDetail rows, keyed by int, the generic EF Core repository operations over
 * HRMSDbContext, adding no queries.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Loan.LoanReturnDetails;

public class EfCoreLoanReturnDetailRepository : EfCoreRepository<HRMSDbContext, LoanReturnDetail, int>, ILoanReturnDetailRepository
{
    public EfCoreLoanReturnDetailRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
