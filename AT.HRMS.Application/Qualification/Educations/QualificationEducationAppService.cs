/*
 * Gives qualification education records generic ABP CRUD and paged listing, with int keys. Storage
 * is left to the injected repository.
 */
namespace AT.HRMS.Qualification.Educations;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

/// <summary>
/// Reads need only this policy, since no get or list policy names are set.
/// </summary>
[Authorize("HRMS.QualificationsEducations")]
public class QualificationEducationAppService : CrudAppService<
    QualificationEducation,
    QualificationEducationDto,
    int,
    PagedAndSortedResultRequestDto,
    CreateUpdateQualificationEducationDto>, IQualificationEducationService
{
    public QualificationEducationAppService(IQualificationEducationRepository qualificationEducationRepository)
        : base(qualificationEducationRepository)
    {
        // Writes are checked against these policies as well as the class-level one.
        CreatePolicyName = "HRMS.QualificationsEducations.Create";
        UpdatePolicyName = "HRMS.QualificationsEducations.Edit";
        DeletePolicyName = "HRMS.QualificationsEducations.Delete";
    }
}
