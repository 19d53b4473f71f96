using System;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Attendances
{
    /// <summary>
    /// Page request for attendance lists, filtered by employee, department and date range.
    /// </summary>
    public class AttendancePagedAndSortedResultRequestDto : PagedAndSortedResultRequestDto
    {
        public int EmployeeId { get; set; }
        public int? DepartmentId { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
