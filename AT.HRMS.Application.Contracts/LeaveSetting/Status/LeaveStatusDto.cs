using Volo.Abp.Application.Dtos;

namespace AT.HRMS.LeaveSetting.Status
{
    /// <summary>
    /// A leave status.
    /// </summary>
    public class LeaveStatusDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
    }
}
