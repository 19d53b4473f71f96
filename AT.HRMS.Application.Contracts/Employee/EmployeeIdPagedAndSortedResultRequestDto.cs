using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Employee
{
    /// <summary>
    /// Paged and sorted list request narrowed to one employee; zero or less lists every employee's rows.
    /// </summary>
    public class EmployeeIdPagedAndSortedResultRequestDto : PagedAndSortedResultRequestDto
    {
        public int EmployeeId { get; set; }
    }
}
