/*
 * Serves LoanType rows by int key through ABP's generic EF Core repository on HRMSDbContext.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Loan.LoanTypes;

public class EfCoreLoanTypeRepository : EfCoreRepository<HRMSDbContext, LoanType, int>, ILoanTypeRepository
{
    public EfCoreLoanTypeRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
