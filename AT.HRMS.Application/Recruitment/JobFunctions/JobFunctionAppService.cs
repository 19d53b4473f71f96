/*
 * Exposes ABP's standard create, read, update, delete and paged list operations for job functions,
 * behind the HRMS.JobFunctions policy.
 */
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;


namespace AT.HRMS.Recruitment.JobFunctions
{
    [Authorize("HRMS.JobFunctions")]
    public class JobFunctionAppService : CrudAppService<JobFunction,JobFunctionDto, int, PagedAndSortedResultRequestDto, CreateUpdateJobFunctionDto>, IJobFunctionService
    {
        public JobFunctionAppService(IJobFunctionRepository jobFunctionrepository) : base(jobFunctionrepository) { }
    }
}
