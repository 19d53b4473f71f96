using Volo.Abp.Application.Services;

namespace AT.HRMS.Nationalities
{
    /// <summary>
    /// Application service over nationalities.
    /// </summary>
    public interface INationalityService : IApplicationService
    {
    }
}
