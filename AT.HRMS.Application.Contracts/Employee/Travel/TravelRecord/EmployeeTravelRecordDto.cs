using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Employee.Travel.TravelRecord
{
    /// <summary>
    /// A trip of an employee as returned to callers, with dates as "yyyy-MM-dd" text and the travel mode's name.
    /// </summary>
    public class EmployeeTravelRecordDto : EntityDto<int>
    {
        public int EmployeeId { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Purpose { get; set; } = string.Empty;
        public string Details { get; set; } = string.Empty;
        public string TravelFrom { get; set; } = string.Empty;
        public string TravelTo { get; set; } = string.Empty;
        public decimal? TravelBudget { get; set; }
        public string TravelDate { get; set; } = string.Empty;
        public string ReturnDate { get; set; } = string.Empty;
        public string? Attachment { get; set; }
        public int TravelWayId { get; set; }
        public string TravelWayName { get; set; } = string.Empty;
    }
}
