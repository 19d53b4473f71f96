/*
 * Implements IBankDetailRepository with ABP's EF Core repository over HRMSDbContext, adding
 * nothing to the inherited operations.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.BankDetails;

public class EfCoreBankDetailRepository : EfCoreRepository<HRMSDbContext, BankDetail, int>, IBankDetailRepository
{
    public EfCoreBankDetailRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
