using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Qualification.Certifications
{
    /// <summary>
    /// A qualification certification as returned to callers.
    /// </summary>
    public class QualificationCertificationDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
    }
}
