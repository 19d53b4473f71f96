/*
 * Provides paged listing, lookup, creation, update and deletion of leave periods keyed by int,
 * using ABP's generic CRUD service over the leave period repository.
 */
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

using Volo.Abp.Account;
using Volo.Abp.Identity;
using Volo.Abp.ObjectMapping;

namespace AT.HRMS.LeaveSetting.Period
{
    [Authorize("HRMS.LeavePeriods")]


    public class LeavePeriodAppService :
        CrudAppService<
            LeavePeriod,
            LeavePeriodDto,
            int,
            PagedAndSortedResultRequestDto,
            CreateUpdateLeavePeriodDto>, 
        ILeavePeriodService

    {
        public LeavePeriodAppService(
            ILeavePeriodRepository leavePeriodRepository)
            : base(leavePeriodRepository)
        {
            // Writes need these policies as well as the class-wide one; reads need only the
            // class-wide policy.
            CreatePolicyName = "HRMS.LeavePeriods.Create";
            UpdatePolicyName = "HRMS.LeavePeriods.Edit";
            DeletePolicyName = "HRMS.LeavePeriods.Delete";
        }
    }
}
