/*
 * Exposes create, read, update, delete and list for visitor types through the framework's generic
 * CRUD service, with no custom logic.
 */
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace AT.HRMS.VisitorTransaction.VisitorTypes;

[Authorize("HRMS.VisitorTypes")]
public class VisitorTypeAppService
    : CrudAppService<VisitorType, VisitorTypeDto, int, PagedAndSortedResultRequestDto, CreateUpdateVisitorTypeDto>,
        IVisitorTypeService
{
    public VisitorTypeAppService(IVisitorTypeRepository visitorTypeRepository) : base(visitorTypeRepository)
    {
        // Writes need these child permissions in addition to the class-wide HRMS.VisitorTypes one.
        CreatePolicyName = "HRMS.VisitorTypes.Create";
        UpdatePolicyName = "HRMS.VisitorTypes.Edit";
        DeletePolicyName = "HRMS.VisitorTypes.Delete";
    }
}
