using Volo.Abp.Application.Dtos;

namespace AT.HRMS.LeaveSetting.WorkingDay
{
    /// <summary>
    /// A working day with its day status's name.
    /// </summary>
    public class LeaveWorkingDayDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
        public int LeaveDayStatusId { get; set; }
        public string LeaveDayStatusName { get; set; } = string.Empty;
    }
}
