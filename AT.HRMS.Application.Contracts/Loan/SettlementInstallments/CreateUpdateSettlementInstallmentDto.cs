using System.Collections.Generic;
using AT.HRMS.Loan.SettlementInstallmentDetails;

namespace AT.HRMS.Loan.SettlementInstallments
{
    /// <summary>
    /// Input for creating or updating an installment settlement with its detail lines; the invoice number is generated.
    /// </summary>
    public class CreateUpdateSettlementInstallmentDto
    {
        public int EmployeeId { get; set; }
        public List<CreateUpdateSettlementInstallmentDetailDto> SettlementInstallmentDetails { get; set; } = new();
    }
}
