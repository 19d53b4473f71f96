using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Recruitment.RecruitmentBenifits
{
    /// <summary>
    /// A recruitment benefit as returned to callers.
    /// </summary>
    public class RecruitmentBenifitDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
    }
}
