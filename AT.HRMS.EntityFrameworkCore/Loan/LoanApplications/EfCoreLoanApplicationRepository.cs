/*
 * Gives LoanApplication rows, keyed by int, the generic EF Core repository operations over
 * HRMSDbContext, adding no queries.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Loan.LoanApplications;

public class EfCoreLoanApplicationRepository : EfCoreRepository<HRMSDbContext, LoanApplication, int>, ILoanApplicationRepository
{
    public EfCoreLoanApplicationRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
