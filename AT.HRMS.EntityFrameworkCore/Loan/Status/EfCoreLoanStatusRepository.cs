/*
 * Serves LoanStatus rows by int key through ABP's generic EF Core repository on HRMSDbContext.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Loan.Status;

public class EfCoreLoanStatusRepository : EfCoreRepository<HRMSDbContext, LoanStatus, int>, ILoanStatusRepository
{
    public EfCoreLoanStatusRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
