using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Qualification.Languages
{
    /// <summary>
    /// A qualification language as returned to callers.
    /// </summary>
    public class QualificationLanguageDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
    }
}
