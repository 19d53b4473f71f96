using AT.HRMS.LeaveSetting.DayStatus;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.LeaveSetting.WorkingDay
{
    /// <summary>
    /// Every method needs this permission; create, edit and delete also need the ones set in the
    /// constructor.
    /// </summary>
    [Authorize("HRMS.LeaveWorkingDay")]
    public class LeaveWorkingDayAppService : CrudAppService<
            LeaveWorkingDay,
            LeaveWorkingDayDto,
            int,
            PagedAndSortedResultRequestDto,
            CreateUpdateLeaveWorkingDayDto>,
        ILeaveWorkingDayService
    {
        private readonly ILeaveWorkingDayRepository _leaveWorkingDayRepository;
        private readonly ILeaveDayStatusRepository _leaveDayStatusRepository;

        public LeaveWorkingDayAppService(ILeaveWorkingDayRepository leaveWorkingDayRepository,
            ILeaveDayStatusRepository leaveDayStatusRepository)
            : base(leaveWorkingDayRepository)
        {
            _leaveWorkingDayRepository = leaveWorkingDayRepository;
            _leaveDayStatusRepository = leaveDayStatusRepository;

            // Read access needs only the class-level permission; these set the stricter
            // permissions for create, edit and delete.
            CreatePolicyName = "HRMS.LeaveWorkingDay.Create";
            UpdatePolicyName = "HRMS.LeaveWorkingDay.Edit";
            DeletePolicyName = "HRMS.LeaveWorkingDay.Delete";
        }

        public override async Task<LeaveWorkingDayDto> GetAsync(int id)
        {
            var queryable = await _leaveWorkingDayRepository.GetQueryableAsync();
            var dayStatus = await _leaveDayStatusRepository.GetQueryableAsync();

            // Inner join: a working day whose LeaveDayStatusId matches no day status yields no
            // row, so it is reported as not found below even if the record itself exists.
            var queryable1 = from wDay in queryable
                             join dayStatus1 in dayStatus on wDay.LeaveDayStatusId equals dayStatus1.Id
                             select new
                             {
                                 wDay,
                                 dayStatusName = dayStatus1.Name,
                             };


            var query = queryable1.Where(q => q.wDay.Id == id);

            // Execute the query and return the result
            var queryResult1 = await AsyncExecuter.FirstOrDefaultAsync(query);

            // Raised as EntityNotFoundException so callers get the same not-found outcome as the
            // base CrudAppService lookup.
            if (queryResult1 == null)
            {
                throw new EntityNotFoundException(typeof(LeaveWorkingDay), id);
            }

            var leavePolicy = ObjectMapper.Map<LeaveWorkingDay, LeaveWorkingDayDto>(queryResult1.wDay);
            // The mapper fills only the entity's own fields; the status name comes from the joined
            // row.
            leavePolicy.LeaveDayStatusName = queryResult1.dayStatusName;
            return leavePolicy;

        }

        public override async Task<PagedResultDto<LeaveWorkingDayDto>> GetListAsync(PagedAndSortedResultRequestDto input)
        {
            var queryable = await _leaveWorkingDayRepository.GetQueryableAsync();
            var dayStatus = await _leaveDayStatusRepository.GetQueryableAsync();

            // Inner join: working days without a matching day status are left out of the page.
            var queryable1 = from wDay in queryable
                             join dayStatus1 in dayStatus on wDay.LeaveDayStatusId equals dayStatus1.Id
                             select new
                             {
                                 wDay,
                                 dayStatusName = dayStatus1.Name,
                             };

            // Apply sorting and paging
            var query = queryable1.OrderBy(NormalizeSorting(input.Sorting))
                                  .Skip(input.SkipCount)
                                  .Take(input.MaxResultCount);

            // Execute the query and return the result
            var queryResult1 = await AsyncExecuter.ToListAsync(query);

            var list = queryResult1.Select(i =>
            {
                var leavePolicyDto = ObjectMapper.Map<LeaveWorkingDay, LeaveWorkingDayDto>(i.wDay);
                leavePolicyDto.LeaveDayStatusName = i.dayStatusName;
                return leavePolicyDto;
            }).ToList();

            // The count is taken from the working-day repository alone, apart from the join and
            // the paging, so it covers all records.
            var totalCount = await _leaveWorkingDayRepository.GetCountAsync();

            return new PagedResultDto<LeaveWorkingDayDto>(totalCount, list);
        }

        /// <summary>
        /// Prefixes the sort text with the "wDay" name; an empty or null value falls back to
        /// "wDay.Name".
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            if (sorting.IsNullOrEmpty())
            {
                return $"wDay.{nameof(LeaveWorkingDay.Name)}";
            }

            return $"wDay.{sorting}";
        }

    }
}
