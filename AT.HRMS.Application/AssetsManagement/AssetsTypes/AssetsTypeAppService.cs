/*
 * Serves ABP's generated CRUD operations for asset types, keyed by int, with paged and sorted
 * listing. The class-level policy applies to every call, and the constructor adds separate
 * permissions for create, update and delete.
 */
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace AT.HRMS.AssetsManagement.AssetsTypes
{
    [Authorize("HRMS.AssetsTypes")]
    public class AssetsTypeAppService : 
        CrudAppService<
        AssetsType,
        AssetsTypeDto, 
        int,
        PagedAndSortedResultRequestDto,
        CreateUpdateAssetsTypeDto>,
        IAssetsTypeService
    {
        
        public AssetsTypeAppService(IAssetsTypeRepository assetsRepository): base(assetsRepository) 
         {

            CreatePolicyName = "HRMS.AssetsTypes.Create";
            UpdatePolicyName = "HRMS.AssetsTypes.Edit";
            DeletePolicyName = "HRMS.AssetsTypes.Delete";
        }
    }
}
