/*
 * Provides create, read, update and delete for leave statuses entirely through ABP's CRUD base
 * class over the leave status repository. The class attribute gates every call, and the
 * constructor adds separate permissions for create, edit and delete.
 */
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.LeaveSetting.Status
{
    [Authorize("HRMS.LeaveStatuses")]
    public class LeaveStatusAppService : CrudAppService<LeaveStatus, LeaveStatusDto, int, PagedAndSortedResultRequestDto, CreateUpdateLeaveStatusDto>, ILeaveStatusService
    {
        public LeaveStatusAppService(ILeaveStatusRepository leaveStatusRepository) : base(leaveStatusRepository)
        {
            CreatePolicyName = "HRMS.LeaveStatuses.Create";
            UpdatePolicyName = "HRMS.LeaveStatuses.Edit";
            DeletePolicyName = "HRMS.LeaveStatuses.Delete";
        }
    }
}
