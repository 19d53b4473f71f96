using Volo.Abp.Application.Services;

namespace AT.HRMS.Recruitment.JobFunctions
{
    /// <summary>
    /// Create, read, update and delete of job functions.
    /// </summary>
    public interface IJobFunctionService : IApplicationService
    {
    }
}
