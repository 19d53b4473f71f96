using Volo.Abp.Application.Services;

namespace AT.HRMS.Organization.Shifts
{
    /// <summary>
    /// Application service over shifts.
    /// </summary>
    public interface IShiftService : IApplicationService
    {
    }
}
