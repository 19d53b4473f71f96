using System.Collections.Generic;
using AT.HRMS.Loan.SettlementInstallmentDetails;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Loan.SettlementInstallments
{
    /// <summary>
    /// An installment settlement with its employee's name and its detail lines.
    /// </summary>
    public class SettlementInstallmentDto : EntityDto<int>
    {
        public int EmployeeId { get; set; }
        public string InvoiceNo { get; set; } = string.Empty;
        public string EmployeeName { get; set; } = string.Empty;
        public List<SettlementInstallmentDetailDto> SettlementInstallmentDetailDtos { get; set; } = new();
    }
}
