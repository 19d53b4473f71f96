using Volo.Abp.Application.Services;

namespace AT.HRMS.OverTime.OvertimeRecords
{
    /// <summary>
    /// Create, read, update and delete of overtime records.
    /// </summary>
    public interface IOvertimeRecordService : IApplicationService
    {
    }
}
