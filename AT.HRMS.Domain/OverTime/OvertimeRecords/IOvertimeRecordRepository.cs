/*
 * Generic ABP repository contract for overtime records, keyed by int.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.OverTime.OvertimeRecords
{
    public interface IOvertimeRecordRepository : IRepository<OvertimeRecord, int>
    {
    }
}
