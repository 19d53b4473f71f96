using Volo.Abp.Application.Dtos;

namespace AT.HRMS.AttendanceTypes
{
    /// <summary>
    /// An attendance type.
    /// </summary>
    public class AttendanceTypeDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
    }
}
