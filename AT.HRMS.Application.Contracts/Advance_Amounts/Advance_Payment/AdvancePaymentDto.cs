/*
 * Carries one advance payment out to clients, pairing the stored employee and department ids with
 * their names so a list can show them without further lookups.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Advance_Amounts.Advance_Payment
{
    /// <summary>
    /// An advance payment with its employee's and department's names.
    /// </summary>
    public class AdvancePaymentDto : EntityDto<int>
    {
        public int EmployeeId { get; set; }
        public int DepartmentId { get; set; }
        /// <summary>
        /// The create/update input has no such field, so clients only ever read it.
        /// </summary>
        public string InvoiceNumber { get; set; } = string.Empty;
        public DateTime TransactionDate { get; set; }
        public decimal Amount { get; set; }
        public string Details { get; set; } = string.Empty;
        /// <summary>
        /// Both name fields default to empty strings, not null, when nothing fills them.
        /// </summary>
        public string EmployeeName { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
    }
}
