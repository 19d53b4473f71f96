/*
 * Serves create, read, update and delete for leave working days on top of ABP's CrudAppService,
 * and overrides both reads so each returned DTO also carries the name of its linked day status.
 * Both reads inner-join working days to day statuses on LeaveDayStatusId. They then map the
 * working day entity and copy the status name onto the DTO. Create, update and delete stay with
 * the base class, checked against the policy names set in the constructor.
 */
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
    /// This permission applies to every public method, and the base class also checks the create,
    /// edit and delete policies for writes.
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

            CreatePolicyName = "HRMS.LeaveWorkingDay.Create";
            UpdatePolicyName = "HRMS.LeaveWorkingDay.Edit";
            DeletePolicyName = "HRMS.LeaveWorkingDay.Delete";
        }

        public override async Task<LeaveWorkingDayDto> GetAsync(int id)
        {
            var queryable = await _leaveWorkingDayRepository.GetQueryableAsync();
            var dayStatusQueryable = await _leaveDayStatusRepository.GetQueryableAsync();

            // Because this is an inner join, a working day whose LeaveDayStatusId matches no
            // status yields no row.
            var workingDaysWithStatus = from wDay in queryable
                             join dayStatus in dayStatusQueryable on wDay.LeaveDayStatusId equals dayStatus.Id
                             select new
                             {
                                 wDay,
                                 dayStatusName = dayStatus.Name,
                             };


            // The id filter runs after the join, so the lookup and the join run as one query.
            var query = workingDaysWithStatus.Where(q => q.wDay.Id == id);

            // Execute the query and return the result
            var queryResult = await AsyncExecuter.FirstOrDefaultAsync(query);

            // Null here means either no working day has this id or its status row is missing; both
            // raise the not-found error.
            if (queryResult == null)
            {
                throw new EntityNotFoundException(typeof(LeaveWorkingDay), id);
            }

            var leaveWorkingDayDto = ObjectMapper.Map<LeaveWorkingDay, LeaveWorkingDayDto>(queryResult.wDay);
            // The status name is not on the entity, so it is filled in after mapping.
            leaveWorkingDayDto.LeaveDayStatusName = queryResult.dayStatusName;
            return leaveWorkingDayDto;

        }

        public override async Task<PagedResultDto<LeaveWorkingDayDto>> GetListAsync(PagedAndSortedResultRequestDto input)
        {
            var queryable = await _leaveWorkingDayRepository.GetQueryableAsync();
            var dayStatusQueryable = await _leaveDayStatusRepository.GetQueryableAsync();

            // Sort keys must name members of this anonymous row, which is why NormalizeSorting
            // prefixes them with wDay.
            var workingDaysWithStatus = from wDay in queryable
                             join dayStatus in dayStatusQueryable on wDay.LeaveDayStatusId equals dayStatus.Id
                             select new
                             {
                                 wDay,
                                 dayStatusName = dayStatus.Name,
                             };

            // Apply sorting and paging
            var query = workingDaysWithStatus.OrderBy(NormalizeSorting(input.Sorting))
                                  .Skip(input.SkipCount)
                                  .Take(input.MaxResultCount);

            // Execute the query and return the result
            var queryResult = await AsyncExecuter.ToListAsync(query);

            var list = queryResult.Select(i =>
            {
                var leaveWorkingDayDto = ObjectMapper.Map<LeaveWorkingDay, LeaveWorkingDayDto>(i.wDay);
                leaveWorkingDayDto.LeaveDayStatusName = i.dayStatusName;
                return leaveWorkingDayDto;
            }).ToList();

            // Counts every working day row, without the join, so it can exceed the number of rows
            // the join can return.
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
                // For example, a null or empty sort becomes "wDay.Name".
                return $"wDay.{nameof(LeaveWorkingDay.Name)}";
            }

            // For example, "Id desc" becomes "wDay.Id desc", which Dynamic LINQ resolves through
            // the anonymous row's wDay member.
            return $"wDay.{sorting}";
        }

    }
}
