using Volo.Abp.Application.Services;

namespace AT.HRMS.Employee.Travel.TravelWay
{
    /// <summary>
    /// Create, read, update and delete of travel modes.
    /// </summary>
    public interface IEmployeeTravelWayService : IApplicationService
    {
    }
}
