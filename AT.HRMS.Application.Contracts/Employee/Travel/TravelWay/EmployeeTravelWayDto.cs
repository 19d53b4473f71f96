using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Employee.Travel.TravelWay
{
    /// <summary>
    /// A travel mode as returned to callers.
    /// </summary>
    public class EmployeeTravelWayDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
    }
}
