/*
 * Gives LoanInstallment rows, keyed by int, the generic EF Core repository operations over
 * HRMSDbContext, adding no queries.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Loan.LoanInstallments;

public class EfCoreLoanInstallmentRepository : EfCoreRepository<HRMSDbContext, LoanInstallment, int>, ILoanInstallmentRepository
{
    public EfCoreLoanInstallmentRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
