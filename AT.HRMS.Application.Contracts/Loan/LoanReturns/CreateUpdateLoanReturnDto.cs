using System;
using System.Collections.Generic;
using AT.HRMS.Loan.LoanReturnDetails;

namespace AT.HRMS.Loan.LoanReturns
{
    /// <summary>
    /// Input for creating or updating a loan return with its detail lines; the invoice number is generated.
    /// </summary>
    public class CreateUpdateLoanReturnDto
    {
        public int EmployeeId { get; set; }
        public DateTime ReturnDate { get; set; }
        public decimal TotalReturnAmount { get; set; }
        public string Remarks { get; set; } = string.Empty;
        public List<CreateUpdateLoanReturnDetailDto> LoanReturnDetails { get; set; } = new();
    }
}
