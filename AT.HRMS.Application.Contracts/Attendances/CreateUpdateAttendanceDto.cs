/*
 * Takes an attendance record from clients: employee, date, clock-in and clock-out times, type and
 * status ids, device number, overtime minutes and remarks.
 */
using System;

namespace AT.HRMS.Attendances
{
    /// <summary>
    /// Input for creating or updating an attendance record.
    /// </summary>
    public class CreateUpdateAttendanceDto
    {
        public int Employeeid { get; set; }
        /// <summary>
        /// Non-nullable, so an omitted date binds to DateOnly's default of 0001-01-01 rather than
        /// null.
        /// </summary>
        public DateOnly transationDate { get; set; }
        public TimeOnly TimeIn { get; set; }
        public TimeOnly TimeOut { get; set; }
        public int AttendanceTypeId { get; set; }
        public int AttendanceStatusId { get; set; }
        public int MachineNo { get; set; }
        public int OverTimeMinutes { get; set; }
        public string Remarks { get; set; } = string.Empty;
    }
}
