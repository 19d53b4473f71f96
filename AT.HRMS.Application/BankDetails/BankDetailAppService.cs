/*
 * Provides the generic ABP CRUD operations for bank details, also exposed as IBankDetailService,
 * with one DTO shared by create and update.
 */
using AT.HRMS.Cities;
using AT.HRMS.Permissions;
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Services;

namespace AT.HRMS.BankDetails;

[Authorize("HRMS.BankDetails")]
public class BankDetailAppService : CrudAppService<BankDetail, BankDetailDTO, int, Volo.Abp.Application.Dtos.PagedAndSortedResultRequestDto, CreateUpdateBankDetailDTO>,IBankDetailService
{
    /// <summary>
    /// The base class does all storage through this repository; this class adds only policy names.
    /// </summary>
    public BankDetailAppService(IBankDetailRepository bankDetailRepository) : base(bankDetailRepository)
    {
        CreatePolicyName = "HRMS.BankDetails.Create";
        UpdatePolicyName = "HRMS.BankDetails.Edit";
        DeletePolicyName = "HRMS.BankDetails.Delete";
    }
}
