using Volo.Abp.Application.Dtos;

namespace AT.HRMS.AttendanceStatusess
{
    /// <summary>
    /// An attendance status.
    /// </summary>
    public class AttendanceStatusDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
    }
}
