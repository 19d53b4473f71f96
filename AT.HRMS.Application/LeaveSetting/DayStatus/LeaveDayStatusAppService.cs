/*
 * Provides ABP create, read, list, update and delete operations for int-keyed LeaveDayStatus
 * records, requiring the LeaveDayStatuses default permission and separate permissions for writes.
 */
using AT.HRMS.LeaveSetting.DayStatus;
using AT.HRMS.Permissions;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Services;

namespace AT.HRMS.LeaveSetting.DayStatus
{
    [Authorize(HRMSPermissions.LeaveDayStatuses.Default)]
    public class LeaveDayStatusAppService : CrudAppService<LeaveDayStatus, LeaveDayStatusDto, int, Volo.Abp.Application.Dtos.PagedAndSortedResultRequestDto, CreateUpdateLeaveDayStatusDto>, ILeaveDayStatusService
    {


        public LeaveDayStatusAppService(ILeaveDayStatusRepository leaveDayStatusRepository) : base(leaveDayStatusRepository)
        {
            // The base class checks each policy before its matching write operation, so reads need
            // only the class-level Default permission.
            CreatePolicyName = HRMSPermissions.LeaveDayStatuses.Create;
            UpdatePolicyName = HRMSPermissions.LeaveDayStatuses.Edit;
            DeletePolicyName = HRMSPermissions.LeaveDayStatuses.Delete;
        }


    }
}
