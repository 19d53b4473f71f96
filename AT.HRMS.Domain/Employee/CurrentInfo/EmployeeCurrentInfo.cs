using System;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Employee.CurrentInfo
{
    /// <summary>
    /// Current job placement of an employee: type, grade, status, shift, supervisors, approvers and off days.
    /// </summary>
    public class EmployeeCurrentInfo : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int EmployeeId { get; set; }
        public string Name { get; set; } = string.Empty;
        public int EmploymentTypeId { get; set; }
        public int PayGradeId { get; set; }
        public int StatusId { get; set; }
        public int ShiftId { get; set; }
        public int? SupervisorId { get; set; }
        public int? IndirectSupervisorId { get; set; }
        public int? ApprovalId1 { get; set; }
        public int? ApprovalId2 { get; set; }
        public int? ApprovalId3 { get; set; }
        /// <summary>
        /// Comma-joined ids of the working-day lookup, e.g. "1,3,5".
        /// </summary>
        public string OffDayId { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
    }
}
