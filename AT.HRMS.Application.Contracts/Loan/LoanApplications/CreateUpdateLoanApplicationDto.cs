using System;

namespace AT.HRMS.Loan.LoanApplications
{
    /// <summary>
    /// Input for creating or updating a loan application; the invoice number is generated.
    /// </summary>
    public class CreateUpdateLoanApplicationDto
    {
        public int EmployeeId { get; set; }
        public decimal LoanAmount { get; set; }
        public DateTime? DisbursementDate { get; set; }
        public int NumberOfInstallments { get; set; }
        public decimal InstallmentAmount { get; set; }
        public DateTime? RepaymentStartDate { get; set; }
        public DateTime? RepaymentEndDate { get; set; }
        public string LoanPurpose { get; set; } = string.Empty;
    }
}
