using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Recruitment.EducationLevels
{
    /// <summary>
    /// A education level as returned to callers.
    /// </summary>
    public class EducationLevelDto : EntityDto<int>
    {
        public string Title { get; set; } = string.Empty;
    }
}
