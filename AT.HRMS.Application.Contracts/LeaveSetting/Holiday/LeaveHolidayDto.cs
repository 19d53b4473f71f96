using Volo.Abp.Application.Dtos;

namespace AT.HRMS.LeaveSetting.Holiday
{
    /// <summary>
    /// A holiday with its date as yyyy-MM-dd text and its leave period's name.
    /// </summary>
    public class LeaveHolidayDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
        public string HolidayDate { get; set; } = string.Empty;
        public int LeavePeriodId { get; set; }
        public string? ColorCode { get; set; }
        public string LeavePeriodName { get; set; } = string.Empty;
    }
}
