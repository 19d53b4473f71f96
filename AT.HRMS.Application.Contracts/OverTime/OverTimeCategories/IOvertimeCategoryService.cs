using Volo.Abp.Application.Services;

namespace AT.HRMS.OverTime.OverTimeCategories
{
    /// <summary>
    /// Create, read, update and delete of overtime categories.
    /// </summary>
    public interface IOvertimeCategoryService : IApplicationService
    {
    }
}
