using Volo.Abp.Application.Services;

namespace AT.HRMS.Employee.Travel.TravelRecord
{
    /// <summary>
    /// Create, read, update and delete of employees' travel records.
    /// </summary>
    public interface IEmployeeTravelRecordService : IApplicationService
    {
    }
}
