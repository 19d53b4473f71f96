/*
 * Returns a loan return with its header fields, the employee's name and its per-loan detail lines,
 * which use a different type from the input's detail lines.
 */
using System;
using System.Collections.Generic;
using AT.HRMS.Loan.LoanReturnDetails;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Loan.LoanReturns
{
    /// <summary>
    /// A loan return with its employee's name and its detail lines.
    /// </summary>
    public class LoanReturnDto : EntityDto<int>
    {
        public int EmployeeId { get; set; }
        public string InvoiceNo { get; set; } = string.Empty;
        public DateTime ReturnDate { get; set; }
        public decimal TotalReturnAmount { get; set; }
        public string Remarks { get; set; } = string.Empty;
        public string EmployeeName { get; set; } = string.Empty;
        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<LoanReturnDetailDto> LoanReturnDetail { get; set; } = new();
    }
}
