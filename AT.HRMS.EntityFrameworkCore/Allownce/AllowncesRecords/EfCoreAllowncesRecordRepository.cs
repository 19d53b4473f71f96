/*
 * Implements IAllowncesRecordRepository with ABP's EF Core repository over HRMSDbContext; the
 * constructor only hands the context to the base.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Allownce.AllowncesRecords;

public class EfCoreAllowncesRecordRepository : EfCoreRepository<HRMSDbContext, AllowncesRecord, int>, IAllowncesRecordRepository
{
    public EfCoreAllowncesRecordRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
