/*
 * Exposes ABP's generic CRUD and paged, sorted listing for currency types, keyed by int.
 */
using AT.HRMS.Permissions;
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Services;

namespace AT.HRMS.CurrencyTypes;

[Authorize("HRMS.CurrencyTypes")]
public class CurrencyTypeAppService : CrudAppService<CurrencyType, CurrencyTypeDto, int, Volo.Abp.Application.Dtos.PagedAndSortedResultRequestDto, CreateUpdateCurrencyTypeDto>
{
    public CurrencyTypeAppService(ICurrencyTypeRepository currencyTypeRepository)
        : base(currencyTypeRepository)
    {
        // A caller needs both the class-level policy and the matching policy here; create and
        // update both take CreateUpdateCurrencyTypeDto as input.
        CreatePolicyName = "HRMS.CurrencyTypes.Create";
        UpdatePolicyName = "HRMS.CurrencyTypes.Edit";
        DeletePolicyName = "HRMS.CurrencyTypes.Delete";
    }

}
