/*
 * Returns a loan application. Beyond the fields of its create/update input, it carries
 * ApprovalStatus, InvoiceNumber, the employee's name and the guarantor list, none of which the
 * input has.
 */
using System;
using System.Collections.Generic;
using AT.HRMS.Loan.LoanGuarantors;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Loan.LoanApplications
{
    /// <summary>
    /// A loan application with its employee's name and its guarantors.
    /// </summary>
    public class LoanApplicationDto : EntityDto<int>
    {
        public int EmployeeId { get; set; }
        public decimal LoanAmount { get; set; }
        /// <summary>
        /// Nullable, like the two repayment dates, so any of these dates may be absent.
        /// </summary>
        public DateTime? DisbursementDate { get; set; }
        public int NumberOfInstallments { get; set; }
        public decimal InstallmentAmount { get; set; }
        public DateTime? RepaymentStartDate { get; set; }
        public DateTime? RepaymentEndDate { get; set; }
        public int ApprovalStatus { get; set; }
        public string InvoiceNumber { get; set; } = string.Empty;
        public string LoanPurpose { get; set; } = string.Empty;
        public string EmployeeName { get; set; } = string.Empty;
        /// <summary>
        /// Starts as an empty list, so it can be read without a null check unless something sets it
        /// to null.
        /// </summary>
        public List<LoanGuarantorDto> LoanGuarantorDtos { get; set; } = new();
    }
}
