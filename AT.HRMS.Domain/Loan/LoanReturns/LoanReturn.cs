/*
 * Records a tenant's loan repayment header with invoice number, date, total and remarks, owning
 * its per-loan lines through LoanReturnDetails.
 */
using AT.HRMS.Loan.LoanReturnDetails;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.Loan.LoanReturns
{
    /// <summary>
    /// Money an employee pays back against loans; each loan's share is a LoanReturnDetail.
    /// </summary>
    public class LoanReturn : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        public int EmployeeId { get; set; }
        public string InvoiceNo { get; set; } = string.Empty;
        [DataType(DataType.Date)]
        public DateTime ReturnDate { get; set; }
        /// <summary>
        /// Stored as given; nothing here sums the detail ReturnAmount values into it.
        /// </summary>
        public decimal TotalReturnAmount { get; set; }
        [StringLength(256)]
        public string Remarks { get; set; } = string.Empty;
        public Guid? TenantId { get; set; }
        /// <summary>
        /// Not initialized, so it is null until set or loaded.
        /// </summary>
        public ICollection<LoanReturnDetail> LoanReturnDetails { get; set; }
    }
}
