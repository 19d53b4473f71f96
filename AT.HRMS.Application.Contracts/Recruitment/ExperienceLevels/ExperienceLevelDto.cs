using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Recruitment.ExperienceLevels
{
    /// <summary>
    /// A experience level as returned to callers.
    /// </summary>
    public class ExperienceLevelDto : EntityDto<int>
    {
        public string Title { get; set; } = string.Empty;
    }
}
