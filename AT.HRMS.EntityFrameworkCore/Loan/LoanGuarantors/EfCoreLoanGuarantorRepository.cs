/*
 * Serves LoanGuarantor rows by int key through ABP's generic EF Core repository on HRMSDbContext,
 * unextended.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Loan.LoanGuarantors;

public class EfCoreLoanGuarantorRepository : EfCoreRepository<HRMSDbContext, LoanGuarantor, int>, ILoanGuarantorRepository
{
    public EfCoreLoanGuarantorRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
