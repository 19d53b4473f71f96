using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Qualification.Skills
{
    /// <summary>
    /// A qualification skill as returned to callers.
    /// </summary>
    public class QualificationSkillDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
    }
}
