using Volo.Abp.Application.Dtos;

namespace AT.HRMS.SalaryTypes
{
    /// <summary>
    /// Salary type as returned to clients.
    /// </summary>
    public class SalaryTypeDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }
}
