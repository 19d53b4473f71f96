/*
 * Exposes create, read, update, delete and list operations for allowance types through the generic
 * CRUD base, keyed by int, with every call requiring the class-level policy.
 */
using AT.HRMS.Allownce.AllowanceTypes;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Services;
using Volo.Abp.FeatureManagement;

namespace AT.HRMS.Allownce.AllowanceTypes
{
	[Authorize("HRMS.AllowanceTypes")]
	public class AllowanceTypeAppService : CrudAppService<AllowanceType, AllowanceTypeDto, int, Volo.Abp.Application.Dtos.PagedAndSortedResultRequestDto, CreateUpdateAllowanceTypeDto>, IAllowanceTypeService
	{
		public AllowanceTypeAppService(IAllowanceTypeRepository allowanceTypeRepository)
			: base(allowanceTypeRepository)
		{
			// Create, edit and delete each require their own policy in addition to the class-level
			// one.
			CreatePolicyName = "HRMS.AllowanceTypes.Create";
			UpdatePolicyName = "HRMS.AllowanceTypes.Edit";
			DeletePolicyName = "HRMS.AllowanceTypes.Delete";
		}
	}
}
