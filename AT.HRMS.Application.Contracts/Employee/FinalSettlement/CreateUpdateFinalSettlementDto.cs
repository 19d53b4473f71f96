using System;

namespace AT.HRMS.Employee.FinalSettlement
{
    /// <summary>
    /// Input for creating or updating a final settlement; the invoice number is generated on create.
    /// </summary>
    public class CreateUpdateFinalSettlementDto
    {
        public int EmployeeId { get; set; }
        public DateTime SettlementDate { get; set; }
        public decimal TotalAmount { get; set; }
        public string Remarks { get; set; } = string.Empty;
        public string InvoiceNo { get; set; } = string.Empty;
    }
}
