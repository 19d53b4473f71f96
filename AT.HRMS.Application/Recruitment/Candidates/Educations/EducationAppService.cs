/*
 * Offers create, read, update, delete and paged listing of education records through ABP's
 * CrudAppService with no custom logic. Access needs HRMS.Educations, and each write operation has
 * its own policy name.
 */
using Volo.Abp.Application.Dtos;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Recruitment.Candidates.Educations
{
    [Authorize("HRMS.Educations")]
    public class EducationAppService : CrudAppService<Education, EducationsDto, int, PagedAndSortedResultRequestDto, CreateUpdateEducationDto>, IEducationService
    {
        public EducationAppService(IEducationRepository educationRepository)
            : base(educationRepository)
        {
            CreatePolicyName = "HRMS.Educations.Create";
            UpdatePolicyName = "HRMS.Educations.Edit";
            DeletePolicyName = "HRMS.Educations.Delete";
        }
    }
}
