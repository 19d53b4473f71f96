using System;

namespace AT.HRMS.Loan.LoanApprovals
{
    /// <summary>
    /// Input for creating or updating a loan approval.
    /// </summary>
    public class CreateUpdateLoanApprovalDto
    {
        public int LoanApplicationId { get; set; }
        public int LoanStatusId { get; set; }
        public int EmployeeId { get; set; }
        public string Details { get; set; } = string.Empty;
        public DateTime? ApprovalDate { get; set; }
    }
}
