using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Qualification.Educations
{
    /// <summary>
    /// A qualification education as returned to callers.
    /// </summary>
    public class QualificationEducationDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
    }
}
