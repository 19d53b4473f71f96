/*
 * Exposes ABP's standard create, read, update, delete and paged list operations for education
 * levels over the injected repository, behind the HRMS.EducationLevels policy.
 */
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;


namespace AT.HRMS.Recruitment.EducationLevels
{
    [Authorize("HRMS.EducationLevels")]
    public class EducationLevelAppService : CrudAppService<EducationLevel, EducationLevelDto, int, PagedAndSortedResultRequestDto, CreateUpdateEducationLevelDto>, IEducationLevelService
    {
        public EducationLevelAppService(IEducationLevelRepository educationlevelrepository) : base(educationlevelrepository) { }
    }
}
