using Volo.Abp.Application.Services;

namespace AT.HRMS.AdvanceBulks
{
    /// <summary>
    /// Bulk advances.
    /// </summary>
    public interface IAdvanceBulkService : IApplicationService
    {
    }
}
