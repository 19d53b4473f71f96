/*
 * Header of a tenant's salary sheet: a department, a date range and a separate month-and-year
 * pair, with its SalarySheet lines held in a collection. Through the full-audited ABP base class
 * it also carries creation, change and soft-delete audit data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using AT.HRMS.PayRoll.SalarySheets;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.PayRoll.SalarySheetMasters
{
    /// <summary>
    /// Salary sheet of one department for a date range, holding one line per employee.
    /// </summary>
    public class SalarySheetMaster : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int DepartmentId { get; set; }
        [DataType(DataType.Date)]
        public DateTime FromDate { get; set; }
        [DataType(DataType.Date)]
        public DateTime ToDate { get; set; }
        public int SalaryMonth { get; set; }
        public int SalaryYear { get; set; }
        public Guid? TenantId { get; set; }
        /// <summary>
        /// Starts as an empty list, so lines can be added to a new sheet without a null check.
        /// </summary>
        public ICollection<SalarySheet> SalarySheets { get; set; } = new List<SalarySheet>();
    }
}
