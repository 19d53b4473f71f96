using Volo.Abp.Application.Services;

namespace AT.HRMS.OverTime.OffdayWorks
{
    /// <summary>
    /// Create, read, update and delete of off-day work records.
    /// </summary>
    public interface IOffdayWorkService : IApplicationService
    {
    }
}
