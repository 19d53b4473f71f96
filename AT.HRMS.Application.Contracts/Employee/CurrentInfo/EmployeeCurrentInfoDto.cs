/*
 * Returns an employee's current job info. Each foreign key sits beside a name field for the row it
 * points to, so a client can display it without extra lookups.
 */
using System.Collections.Generic;
using AT.HRMS.LookUps;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Employee.CurrentInfo
{
    /// <summary>
    /// An employee's current job info as returned to callers, with the names of the joined rows.
    /// </summary>
    public class EmployeeCurrentInfoDto : EntityDto<int>
    {
        public int EmployeeId { get; set; }
        public string Name { get; set; } = string.Empty;
        public int EmploymentTypeId { get; set; }
        /// <summary>
        /// The name fields are nullable and stay null when no joined name is filled in.
        /// </summary>
        public string? EmploymenTypeName { get; set; }
        public int PayGradeId { get; set; }
        public string? PayGradeName { get; set; }
        public int StatusId { get; set; }
        public string? StatusName { get; set; }
        public int ShiftId { get; set; }
        public string? ShiftName { get; set; }
        /// <summary>
        /// The supervisor and approver ids are nullable, so each of these links is optional.
        /// </summary>
        public int? SupervisorId { get; set; }
        public string? SupervisorName { get; set; }
        public int? IndirectSupervisorId { get; set; }
        public string? IndirectSupervisorName { get; set; }
        public int? ApprovalId1 { get; set; }
        public string? ApprovalId1Name { get; set; }
        public int? ApprovalId2 { get; set; }
        public string? ApprovalId2Name { get; set; }
        public int? ApprovalId3 { get; set; }
        public string? ApprovalId3Name { get; set; }
        /// <summary>
        /// In the input, OffDayId is a list of ints; here each off day is a
        /// LeaveWorkingDayLookupDto. The name is singular, but it holds a list.
        /// </summary>
        public List<LeaveWorkingDayLookupDto> OffDayId { get; set; } = new();
    }
}
