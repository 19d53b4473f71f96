/*
 * Records one department's clearance of an employee within a final settlement. FinalSettlementsId
 * and the FinalSettlements navigation form the many side of FinalSettlements.DepartmentClearances,
 * so one settlement can own several clearances.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Employee.FinalSettlement
{
    public class DepartmentClearances : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int EmployeeId { get; set; }
        public int DepartmentId { get; set; }
        public int FinalSettlementsId { get; set; }
        public DateTime ClearanceDate { get; set; }
        public bool IsCleared { get; set; }
        public string Remarks { get; set; } = string.Empty;
        public string ClearanceDetail { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
        public virtual FinalSettlements FinalSettlements { get; set; }
    }
}
