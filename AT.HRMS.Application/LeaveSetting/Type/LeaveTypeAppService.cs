/*
 * Provides create, read, update and delete for leave types entirely through ABP's CRUD base class
 * over the leave type repository. The class attribute gates every call, and the constructor adds
 * separate permissions for create, edit and delete.
 */
using Microsoft.AspNetCore.Authorization;
using System;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.LeaveSetting.Type
{
    [Authorize("HRMS.LeaveTypes")]
    public class LeaveTypeAppService : CrudAppService<LeaveType, LeaveTypeDto, int, PagedAndSortedResultRequestDto, CreateUpdateLeaveTypeDto>, ILeaveTypeService
    {
        public LeaveTypeAppService(ILeaveTypeRepository leaveTypeRepository) : base(leaveTypeRepository)
        {
            CreatePolicyName = "HRMS.LeaveTypes.Create";
            UpdatePolicyName = "HRMS.LeaveTypes.Edit";
            DeletePolicyName = "HRMS.LeaveTypes.Delete";
        }
    }
}
