using AT.HRMS.Permissions;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace AT.HRMS.OverTime.OverTimeCategories
{
    /// <summary>
    /// Every CRUD operation comes from the base class. Create, edit and delete also need the
    /// policies set in the constructor.
    /// </summary>
    [Authorize(HRMSPermissions.OverTimeCategories.Default)]
    public class OvertimeCategoryAppService :
        CrudAppService<OvertimeCategory, OvertimeCategoryDto, int, PagedAndSortedResultRequestDto, CreateUpdateOvertimeCategoryDto>,
        IOvertimeCategoryService
    {
        public OvertimeCategoryAppService(IOvertimeCategoryRepository overtimeCategoryRepository) : base(overtimeCategoryRepository)
        {
            CreatePolicyName = HRMSPermissions.OverTimeCategories.Create;
            UpdatePolicyName = HRMSPermissions.OverTimeCategories.Edit;
            DeletePolicyName = HRMSPermissions.OverTimeCategories.Delete;
        }
    }
}
