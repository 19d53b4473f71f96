/*
 * Serves create, read, update, delete and paged listing of shifts through the base CRUD service,
 * with access gated by shift permissions. Before a create or update goes to the base class, the
 * input's total working hours are recomputed from its check-in and check-out times, so any total
 * the caller sent is overwritten.
 */
using System;
using AT.HRMS.Organization.Shifts;
using AT.HRMS.Permissions;
using Microsoft.AspNetCore.Authorization;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Organization.Shifts;

[Authorize(HRMSPermissions.Shifts.Default)]

public class ShiftAppService : CrudAppService<Shift, ShiftDto, int, PagedAndSortedResultRequestDto,
    CreateUpdateShiftDto>, IShiftService
{
    public ShiftAppService(IShiftRepository shiftRepository) : base(shiftRepository)
    {
        GetPolicyName = HRMSPermissions.Shifts.Default;
        GetListPolicyName = HRMSPermissions.Shifts.Default;
        DeletePolicyName = HRMSPermissions.Shifts.Delete;
    }

    [Authorize(HRMSPermissions.Shifts.Create)]
    public override Task<ShiftDto> CreateAsync(CreateUpdateShiftDto input)
    {
        input.TotalWorkingHourse = CalculateTotalHours(input.CheckInTime, input.CheckOutTime);
        return base.CreateAsync(input);
    }

    [Authorize(HRMSPermissions.Shifts.Edit)]
    public override Task<ShiftDto> UpdateAsync(int id, CreateUpdateShiftDto input)
    {
        input.TotalWorkingHourse = CalculateTotalHours(input.CheckInTime, input.CheckOutTime);
        return base.UpdateAsync(id, input);
    }

    /// <summary>
    /// Returns the time from check-in to check-out in hours. A check-out earlier than check-in
    /// counts as the next day, so 22:00 to 06:00 gives 30 - 22 = 8 hours, and 09:00 to 17:30 gives
    /// 8.5.
    /// </summary>
    private decimal CalculateTotalHours(TimeSpan checkIn, TimeSpan checkOut)
    {
        TimeSpan total;

        // If checkout is earlier than check-in, assume next-day checkout
        if (checkOut < checkIn)
        {
            total = (checkOut + TimeSpan.FromDays(1)) - checkIn;
        }
        else
        {
            total = checkOut - checkIn;
        }

        return (decimal)total.TotalHours;
    }
}
