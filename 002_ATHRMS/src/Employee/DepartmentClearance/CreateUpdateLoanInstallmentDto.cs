using System;

namespace AT.HRMS.Employee.DepartmentClearance
{
    /// <summary>
    /// Input for creating or updating a loan installment.
    /// </summary>
    public class CreateUpdateLoanInstallmentDto
    {
        public int LoanApplicationId { get; set; }
        public decimal Amount { get; set; }
        public DateTime Date { get; set; }
        public bool IsPaid { get; set; }
    }
}
