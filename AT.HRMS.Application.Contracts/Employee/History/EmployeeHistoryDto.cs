using System;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Employee.History
{
    /// <summary>
    /// A past job of an employee as returned to callers, with its dates as "yyyy-MM-dd" text.
    /// </summary>
    public class EmployeeHistoryDto : EntityDto<int>
    {
        public int EmployeeId { get; set; }
        public string Name { get; set; } = string.Empty;
        public string CompanyName { get; set; } = string.Empty;
        public string WorkFrom { get; set; } = string.Empty;
        public string WorkTo { get; set; } = string.Empty;
        public string? Responsibilities { get; set; }
        public decimal LastSalary { get; set; }
        public string ResignedAt { get; set; } = string.Empty;
        public bool IsVerified { get; set; }
        public int? VerifiedBy { get; set; }
        public DateTime? VerifiedDateTime { get; set; }
        public int? DesignationId { get; set; }
    }
}
