/*
 * Serves LoanApproved rows by int key through ABP's generic EF Core repository on HRMSDbContext,
 * unextended.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Loan.LoanApproves;

public class EfCoreLoanApprovedRepository : EfCoreRepository<HRMSDbContext, LoanApproved, int>, ILoanApprovedRepository
{
    public EfCoreLoanApprovedRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
