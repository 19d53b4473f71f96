using Volo.Abp.Application.Services;

namespace AT.HRMS.Cities
{
    /// <summary>
    /// Application service over cities.
    /// </summary>
    public interface ICityService : IApplicationService
    {
    }
}
