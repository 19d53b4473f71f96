/*
 * Gives qualification skills generic ABP CRUD and paged listing, with int keys. The entity is
 * mapped to DTOs and stored through the injected repository.
 */
namespace AT.HRMS.Qualification.Skills;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

/// <summary>
/// Each call must satisfy this policy first.
/// </summary>
[Authorize("HRMS.QualificationsSkills")]
public class QualificationSkillAppService : CrudAppService<
        QualificationSkill,
        QualificationSkillDto,
        int,
        PagedAndSortedResultRequestDto,
        CreateUpdateQualificationSkillDto>, IQualificationSkillService
{
    
        public QualificationSkillAppService(IQualificationSkillRepository qualificationSkillRepository) : base(qualificationSkillRepository)
        {
            // Create, update and delete add these checks. Reads rely on the class policy alone.
            CreatePolicyName = "HRMS.QualificationsSkills.Create";
            UpdatePolicyName = "HRMS.QualificationsSkills.Edit";
            DeletePolicyName = "HRMS.QualificationsSkills.Delete";
        }

}
