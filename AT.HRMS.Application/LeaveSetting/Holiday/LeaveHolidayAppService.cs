/*
 * Serves create, read, update and delete operations for leave holidays behind permission policies,
 * and adds to each read result the name of the leave period the holiday belongs to. The single and
 * paged reads join holidays to periods through the two repositories, map each holiday to a DTO,
 * then copy the period name onto it. Sorting for the paged read is rewritten so that it targets
 * the holiday side of the joined projection. A separate method returns one period's holidays
 * mapped to event DTOs without the join.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using AT.HRMS.LeaveSetting.Period;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.LeaveSetting.Holiday
{
    [Authorize("HRMS.LeaveHolidays")]
    public class LeaveHolidayAppService : CrudAppService<LeaveHoliday, LeaveHolidayDto, int, PagedAndSortedResultRequestDto, CreateUpdateLeaveHolidayDto>,
      ILeaveHolidayService
    {
        private readonly ILeaveHolidayRepository _leaveHolidayRepository;
        private readonly ILeavePeriodRepository _leavePeriodRepository;

        public LeaveHolidayAppService(ILeaveHolidayRepository leaveHolidayRepository,ILeavePeriodRepository leavePeriodRepository)
            : base(leaveHolidayRepository)
        {
            _leaveHolidayRepository = leaveHolidayRepository;
            _leavePeriodRepository = leavePeriodRepository;
            // The class-level policy covers every method, and the base class checks these narrower
            // policies on create, edit and delete.
            CreatePolicyName = "HRMS.LeaveHolidays.Create";
            UpdatePolicyName = "HRMS.LeaveHolidays.Edit";
            DeletePolicyName = "HRMS.LeaveHolidays.Delete";
        }

        public override async Task<LeaveHolidayDto> GetAsync(int id)
        {
            // This is an inner join, so a holiday whose LeavePeriodId matches no period is not
            // found and raises EntityNotFoundException, just as a missing id does.
            var query =  from holiday in await Repository.GetQueryableAsync()
                         join period in await _leavePeriodRepository.GetQueryableAsync() on holiday.LeavePeriodId equals period.Id
                         where holiday.Id == id
                         select new { holiday,period.Name };

           var holidayWithPeriodName = await AsyncExecuter.FirstOrDefaultAsync(query);

          if(holidayWithPeriodName == null)
            {
                throw new EntityNotFoundException(typeof(LeaveHoliday), id);
            }

            var leaveHolidayDto = ObjectMapper.Map<LeaveHoliday, LeaveHolidayDto>(holidayWithPeriodName.holiday);
            leaveHolidayDto.LeavePeriodName = holidayWithPeriodName.Name;

            return leaveHolidayDto;
          
        }

        public override async Task<PagedResultDto<LeaveHolidayDto>> GetListAsync(PagedAndSortedResultRequestDto input)
        {

            var query = from holiday in await Repository.GetQueryableAsync()
                        join period in await _leavePeriodRepository.GetQueryableAsync() on holiday.LeavePeriodId equals period.Id
                        select new { holiday, periodName = period.Name };


            
            // Dynamic LINQ resolves the sort string against the anonymous projection, so
            // NormalizeSorting prefixes it with the holiday member; for example, "Name desc"
            // becomes "holiday.Name desc".
            query = query.OrderBy(NormalizeSorting(input.Sorting))
                        .Skip(input.SkipCount)
                        .Take(input.MaxResultCount);



            var leaveHolidays = await AsyncExecuter.ToListAsync(query);

            var list = leaveHolidays.Select(i =>
            {
                var leaveHolidayDto = ObjectMapper.Map<LeaveHoliday, LeaveHolidayDto>(i.holiday);
                leaveHolidayDto.LeavePeriodName = i.periodName;
                return leaveHolidayDto;
            }).ToList(); 
            // The total is counted on the holiday repository alone, not on the joined query.
            var totalCount = await Repository.GetCountAsync();

            return new PagedResultDto<LeaveHolidayDto>(
                            totalCount,
                            list
                        );
        }

        public async Task<List<EventInputDto>> GetListByLeavePeriodAsync(int leavePeriodId)
        {
            // There is no join here, so no period name is filled in, and a period with no holidays
            // yields an empty list.
            var leaveHolidays = await Repository.GetListAsync(c=>c.LeavePeriodId == leavePeriodId);
            return leaveHolidays.Select(i =>
          {
              return ObjectMapper.Map<LeaveHoliday, EventInputDto>(i);
          }).ToList();
        }
        /// <summary>
        /// A null or empty sort falls back to ascending holiday name. Any other value is passed
        /// through after the prefix, so it must name a LeaveHoliday property that dynamic LINQ can
        /// parse.
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            if (sorting.IsNullOrEmpty())
            {
                return $"holiday.{nameof(LeaveHoliday.Name)}";
            }

            return $"holiday.{sorting}";
        }

      
    }
}
