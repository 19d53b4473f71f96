using Volo.Abp.Application.Services;
using System;
using AutoMapper;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Application.Dtos;
using AT.HRMS.LeaveSetting.Status;
using System.Linq;
using System.Linq.Dynamic.Core;
using Volo.Abp.Domain.Entities;
using Volo.Abp;

namespace AT.HRMS.LeaveSetting.Approval
{
    /// <summary>
    /// Every method here requires this policy on top of any per-operation policy.
    /// </summary>
    [Authorize("HRMS.ApplicationApprovals")]
    public class ApplicationApprovalAppService : CrudAppService<ApplicationApproval, ApplicationApprovalDto, int, PagedAndSortedResultRequestDto, CreateUpdateApplicationApprovalDto>, IApplicationApprovalService
    {
        private readonly IApplicationApprovalRepository _applicationApprovalRepository;
        private readonly ILeaveStatusRepository _leaveStatusRepository;

        public ApplicationApprovalAppService(
            IApplicationApprovalRepository applicationApprovalRepository,
            ILeaveStatusRepository leaveStatusRepository)
            : base(applicationApprovalRepository)
        {
            _applicationApprovalRepository = applicationApprovalRepository;
            _leaveStatusRepository = leaveStatusRepository;

            // Create uses the base policy, while edit and delete need their own sub-policies.
            // Reads need only the class-level policy.
            CreatePolicyName = "HRMS.ApplicationApprovals";
            UpdatePolicyName = "HRMS.ApplicationApprovals.Edit";
            DeletePolicyName = "HRMS.ApplicationApprovals.Delete";
        }

        public override async Task<ApplicationApprovalDto> GetAsync(int id)
        {
            var queryable = await Repository.GetQueryableAsync();
            var leaveStatusQueryable = await _leaveStatusRepository.GetQueryableAsync();

            // The inner join means an approval with no matching status is reported as not found,
            // even if the approval row exists.
            var query = from approval in queryable
                        join status in leaveStatusQueryable on approval.LeaveStatusId equals status.Id
                        where approval.Id == id
                        select new { approval, statusName = status.Name };

            var approvalWithStatus = await AsyncExecuter.FirstOrDefaultAsync(query);

            // A missing id raises EntityNotFoundException instead of returning null.
            if (approvalWithStatus == null)
                throw new EntityNotFoundException(typeof(ApplicationApproval), id);

            var dto = ObjectMapper.Map<ApplicationApproval, ApplicationApprovalDto>(approvalWithStatus.approval);
            // The status name is set after mapping because it comes from the joined status row,
            // not from the approval entity.
            dto.LeaveStatusName = approvalWithStatus.statusName;

            return dto;
        }

        public override async Task<PagedResultDto<ApplicationApprovalDto>> GetListAsync(PagedAndSortedResultRequestDto input)
        {
            var queryable = await Repository.GetQueryableAsync();
            var leaveStatusQueryable = await _leaveStatusRepository.GetQueryableAsync();

            // The inner join drops any approval whose LeaveStatusId has no matching status row, so
            // such approvals never appear in the list.
            // EF Core cannot order by a member of a group's First(), so the first approval of each
            // group is found by its id and joined again.
            var firstIds = from approval in queryable
                           join status in leaveStatusQueryable on approval.LeaveStatusId equals status.Id
                           group approval by approval.LeaveApplicationId into grouped
                           select grouped.Min(a => a.Id);
            var query = (from approval in queryable
                         join status in leaveStatusQueryable on approval.LeaveStatusId equals status.Id
                         where firstIds.Contains(approval.Id)
                         select new
                         {
                             // Only one approval per leave request is returned, the first of its
                             // group (the lowest id), together with its status name.
                             approval,
                             statusName = status.Name
                         })
                .OrderBy(NormalizeSorting(input.Sorting))
                .Skip(input.SkipCount)
                .Take(input.MaxResultCount);

            var approvalsWithStatus = await AsyncExecuter.ToListAsync(query);

            var approvalsDto = approvalsWithStatus.Select(i =>
            {
                var dto = ObjectMapper.Map<ApplicationApproval, ApplicationApprovalDto>(i.approval);
                dto.LeaveStatusName = i.statusName;
                return dto;
            }).ToList();

            return new PagedResultDto<ApplicationApprovalDto>(
                await Repository.GetCountAsync(),
                approvalsDto
            );
        }

        /// <summary>
        /// An empty or null sorting value falls back to "approval.Id". Otherwise the input is
        /// prefixed, so "Id DESC" becomes "approval.Id DESC".
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            if (sorting.IsNullOrEmpty())
            {
                return "approval.Id";
            }

            return $"approval.{sorting}";
        }
    }
}
