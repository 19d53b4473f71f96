/*
 * Records one approval entry on a loan application, linking LoanApplicationId to a LoanStatusId
 * together with an EmployeeId, details and an optional approval date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Loan.LoanApprovals
{
    public class LoanApproval : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int LoanApplicationId { get; set; }
        public int LoanStatusId { get; set; }
        public int EmployeeId { get; set; }
        public string Details { get; set; } = string.Empty;
        [DataType(DataType.Date)]
        public DateTime? ApprovalDate { get; set; }
        public Guid? TenantId { get; set; }
    }
}
