/*
 * Gives qualification certifications generic ABP CRUD endpoints, with int keys and mapping between
 * entity and DTOs. Access runs through the repository passed to the constructor.
 */
namespace AT.HRMS.Qualification.Certifications;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

/// <summary>
/// Every operation, reads included, needs this policy first.
/// </summary>
[Authorize("HRMS.QualificationsCertificates")]
public class QualificationCertificationAppService : CrudAppService<
    QualificationCertification,
    QualificationCertificationDto,
    int,
    PagedAndSortedResultRequestDto,
    CreateUpdateQualificationCertificationDto>, IQualificationCertificationService
{
    public QualificationCertificationAppService(
        IQualificationCertificationRepository qualificationCertificationRepository) : base(
        qualificationCertificationRepository)
    {
        // Create, update and delete each also check their own named policy.
        CreatePolicyName = "HRMS.QualificationsCertificates.Create";
        UpdatePolicyName = "HRMS.QualificationsCertificates.Edit";
        DeletePolicyName = "HRMS.QualificationsCertificates.Delete";
    }
}
