using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Recruitment.JobFunctions
{
    /// <summary>
    /// A job function as returned to callers.
    /// </summary>
    public class JobFunctionDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
    }
}
