/*
 * Serves LoanApproval rows by int key through ABP's generic EF Core repository on HRMSDbContext,
 * unextended.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Loan.LoanApprovals;

public class EfCoreLoanApprovalRepository : EfCoreRepository<HRMSDbContext, LoanApproval, int>, ILoanApprovalRepository
{
    public EfCoreLoanApprovalRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
