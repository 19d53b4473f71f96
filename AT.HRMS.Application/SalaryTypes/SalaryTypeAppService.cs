/*
 * Exposes create, read, update, delete and paged listing of salary types through ABP's generic
 * CrudAppService, and requires the default salary-type permission for every call.
 */
using System.Linq.Dynamic.Core;
using AT.HRMS;
using AT.HRMS.Permissions;
using AT.HRMS.SalaryTypes;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace AT.HRMS.SalaryTypes
{
    [Authorize(HRMSPermissions.SalaryTypes.Default)]
    public class SalaryTypeAppService 
        : CrudAppService<SalaryType, SalaryTypeDto, int, PagedAndSortedResultRequestDto, CreateUpdateSalaryTypeDto>, ISalaryTypeService
    {
        public SalaryTypeAppService(ISalaryTypeRepository salaryTypeRepository) 
            : base(salaryTypeRepository)
        {
            // Each write operation also checks its own permission on top of the class-level one.
            CreatePolicyName = HRMSPermissions.SalaryTypes.Create;
            UpdatePolicyName = HRMSPermissions.SalaryTypes.Edit;
            DeletePolicyName = HRMSPermissions.SalaryTypes.Delete;
        }
    }
}
