/*
 * Gives OvertimeRecord rows, keyed by int, the generic EF Core repository operations over
 * HRMSDbContext, adding no queries.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.OverTime.OvertimeRecords;

public class EfCoreOvertimeRecordRepository : EfCoreRepository<HRMSDbContext, OvertimeRecord, int>, IOvertimeRecordRepository
{
    public EfCoreOvertimeRecordRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
