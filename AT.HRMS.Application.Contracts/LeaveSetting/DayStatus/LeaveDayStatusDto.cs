using Volo.Abp.Application.Dtos;

namespace AT.HRMS.LeaveSetting.DayStatus
{
    /// <summary>
    /// A leave day status.
    /// </summary>
    public class LeaveDayStatusDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
    }
}
