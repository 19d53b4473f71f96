/*
 * Returns a loan approval with the input's ids, details and date, a Name field, and the names of
 * the status and employee behind LoanStatusId and EmployeeId.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Loan.LoanApprovals
{
    /// <summary>
    /// A loan approval with its status's and employee's names.
    /// </summary>
    public class LoanApprovalDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
        public int LoanApplicationId { get; set; }
        public int LoanStatusId { get; set; }
        public int EmployeeId { get; set; }
        public string Details { get; set; } = string.Empty;
        /// <summary>
        /// Nullable, so an approval may have no date.
        /// </summary>
        public DateTime? ApprovalDate { get; set; }
        public string LoanStatusName { get; set; } = string.Empty;
        public string EmployeeName { get; set; } = string.Empty;
    }
}
