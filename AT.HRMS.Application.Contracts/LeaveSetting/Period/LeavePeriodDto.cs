using Volo.Abp.Application.Dtos;

namespace AT.HRMS.LeaveSetting.Period
{
    /// <summary>
    /// A leave period with its bounds as yyyy-MM-dd text.
    /// </summary>
    public class LeavePeriodDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
        public string FromDate { get; set; } = string.Empty;
        public string ToDate { get; set; } = string.Empty;
        public bool? IsActive { get; set; }
    }
}
