using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Employee.BloodGroups
{
    /// <summary>
    /// Blood group as returned to clients.
    /// </summary>
    public class EmployeeBloodGroupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }
}
