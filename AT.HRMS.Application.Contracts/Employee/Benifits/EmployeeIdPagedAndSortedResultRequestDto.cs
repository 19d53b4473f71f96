using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Employee.Benifits
{
    /// <summary>
    /// Benefit list request; despite its name, EmployeeId carries comma-separated benefit ids such as "3,7".
    /// </summary>
    public class EmployeeIdPagedAndSortedResultRequestDto : PagedAndSortedResultRequestDto
    {
        public string? EmployeeId { get; set; }
    }
}
