/*
 * Returns a shift; check-in and check-out are TimeSpan values, and the working-hour total is a
 * decimal.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Organization.Shifts
{
    /// <summary>
    /// Shift as returned to clients.
    /// </summary>
    public class ShiftDto : EntityDto<int>
    {
        public string? Name { get; set; }
        public TimeSpan CheckInTime { get; set; }
        public TimeSpan CheckOutTime { get; set; }
        public decimal TotalWorkingHourse { get; set; }
    }
}
