/*
 * Offers create, read, update, delete and paged listing of experience records through ABP's
 * CrudAppService with no custom logic. Access needs HRMS.Experiences, and each write operation has
 * its own policy name.
 */
using Volo.Abp.Application.Dtos;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Recruitment.Candidates.Experiences
{
    [Authorize("HRMS.Experiences")]
    public class ExperienceAppService : CrudAppService<Experience, ExperiencesDto, int, PagedAndSortedResultRequestDto, CreateUpdateExperienceDto>, IExperienceService
    {
        public ExperienceAppService(IExperienceRepository experienceRepository)
            : base(experienceRepository)
        {
            CreatePolicyName = "HRMS.Experiences.Create";
            UpdatePolicyName = "HRMS.Experiences.Edit";
            DeletePolicyName = "HRMS.Experiences.Delete";
        }
    }
}
