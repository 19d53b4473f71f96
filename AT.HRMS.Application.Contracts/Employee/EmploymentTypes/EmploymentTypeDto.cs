using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Employee.EmploymentTypes
{
    /// <summary>
    /// Employment type as returned to clients.
    /// </summary>
    public class EmploymentTypeDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }
}
