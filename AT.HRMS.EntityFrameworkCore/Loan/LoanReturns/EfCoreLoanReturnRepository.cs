/*
 * Serves LoanReturn rows by int key through ABP's generic EF Core repository on HRMSDbContext.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Loan.LoanReturns;

public class EfCoreLoanReturnRepository : EfCoreRepository<HRMSDbContext, LoanReturn, int>, ILoanReturnRepository
{
    public EfCoreLoanReturnRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
