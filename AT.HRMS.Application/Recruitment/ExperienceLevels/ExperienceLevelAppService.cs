/*
 * Exposes ABP's standard create, read, update, delete and paged list operations for experience
 * levels over the injected repository, behind the HRMS.ExperienceLevels policy.
 */
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;


namespace AT.HRMS.Recruitment.ExperienceLevels
{
    [Authorize("HRMS.ExperienceLevels")]
    public class ExperienceLevelAppService : CrudAppService<ExperienceLevel, ExperienceLevelDto, int, PagedAndSortedResultRequestDto, CreateUpdateExperienceLevelDto>, IExperienceLevelService
    {
        public ExperienceLevelAppService(IExperienceLevelRepository experienceLevelrepository) : base(experienceLevelrepository) { }
    }
}
