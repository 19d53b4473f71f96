using System;
using System.Collections.Generic;
using AT.HRMS.Employee.DepartmentClearance;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Employee.FinalSettlement
{
    /// <summary>
    /// A final settlement as returned to callers, with the employee's name and the department sign-offs.
    /// </summary>
    public class FinalSettlementDto : EntityDto<int>
    {
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; } = string.Empty;
        public DateTime SettlementDate { get; set; }
        public decimal TotalAmount { get; set; }
        public string Remarks { get; set; } = string.Empty;
        public string InvoiceNo { get; set; } = string.Empty;
        public List<DepartmentClearanceDto> DepartmentClearances { get; set; } = new();
    }
}
