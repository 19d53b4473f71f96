using System.Collections.Generic;

namespace AT.HRMS.Employee.CurrentInfo
{
    /// <summary>
    /// Input for creating or updating an employee's current job info; off days are working-day lookup ids.
    /// </summary>
    public class CreateUpdateEmployeeCurrentInfoDto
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
        public List<int> OffDayId { get; set; } = new();
    }
}
