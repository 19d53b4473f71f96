using Volo.Abp.Application.Services;

namespace AT.HRMS.Allownce.AllowncesRecords
{
    /// <summary>
    /// Create, read, update and delete of allowance records.
    /// </summary>
    public interface IAllowncesRecordService : IApplicationService
    {
    }
}
