using AT.HRMS.Permissions;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace AT.HRMS.OverTime.OverTimeCategories
{
    /// <summary>
    /// Every CRUD operation comes from the base class. No create, edit or delete policy is set
    /// here, so the Default permission guards them all.
    /// </summary>
    [Authorize(HRMSPermissions.OverTimeCategories.Default)]
    public class OvertimeCategoryAppService :
        CrudAppService<OvertimeCategory, OvertimeCategoryDto, int, PagedAndSortedResultRequestDto, CreateUpdateOvertimeCategoryDto>,
        IOvertimeCategoryService
    {
        public OvertimeCategoryAppService(IOvertimeCategoryRepository overtimeCategoryRepository) : base(overtimeCategoryRepository)
        {
            
        }
    }
}
