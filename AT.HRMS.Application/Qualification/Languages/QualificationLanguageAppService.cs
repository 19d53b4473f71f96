/*
 * Gives qualification languages generic ABP CRUD and paged, sorted listing, with int keys and DTO
 * mapping. Persistence goes through the injected repository.
 */
namespace AT.HRMS.Qualification.Languages;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

/// <summary>
/// This policy guards every operation, including reads.
/// </summary>
[Authorize("HRMS.QualificationsLanguages")]
public class QualificationLanguageAppService : CrudAppService<
        QualificationLanguage,
        QualificationLanguageDto,
        int,
        PagedAndSortedResultRequestDto,
        CreateUpdateQualificationLanguageDto>, IQualificationLanguageService
{
    
    public QualificationLanguageAppService(IQualificationLanguageRepository qualificationLanguageRepository) : base(qualificationLanguageRepository)
    {
        // Each write operation also demands its matching policy below.
        CreatePolicyName = "HRMS.QualificationsLanguages.Create";
        UpdatePolicyName = "HRMS.QualificationsLanguages.Edit";
        DeletePolicyName = "HRMS.QualificationsLanguages.Delete";
    }

}
