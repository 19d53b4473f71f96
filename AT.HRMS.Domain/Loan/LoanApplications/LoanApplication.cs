/*
 * Stores an employee's loan request: amount, disbursement date, installment count and amount,
 * repayment window, purpose, approval status and invoice number, with its guarantors in
 * LoanGuarantors.
 */
using AT.HRMS.Loan.LoanGuarantors;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Loan.LoanApplications
{
    public class LoanApplication : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [Required]
        public int EmployeeId { get; set; }
        public decimal LoanAmount { get; set; }
        [DataType(DataType.Date)]
        public DateTime? DisbursementDate { get; set; }
        public int NumberOfInstallments { get; set; }
        /// <summary>
        /// InstallmentAmount is stored as given and not computed here, so a loan of 12000 over 12
        /// installments gives 1000 only if the caller divides.
        /// </summary>
        public decimal InstallmentAmount { get; set; }
        [DataType(DataType.Date)]
        public DateTime? RepaymentStartDate { get; set; }
        [DataType(DataType.Date)]
        public DateTime? RepaymentEndDate { get; set; }
        public int ApprovalStatus { get; set; }
        public string InvoiceNumber { get; set; } = string.Empty;
        public string LoanPurpose { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }

        public ICollection<LoanGuarantor> LoanGuarantors { get; set; }

    }
}
