/*
 * Returns one salary sheet line to callers. EntityDto<int> supplies the Id, and the other eighteen
 * fields match CreateUpdateSalarySheetDto in name and type, only in a different order, so the two
 * types can be mapped by name.
 */
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.PayRoll.SalarySheets
{
    /// <summary>
    /// One employee's line of a salary sheet.
    /// </summary>
    public class SalarySheetDto : EntityDto<int>
    {
        /// <summary>
        /// Refers to the sheet only by its key; no sheet object comes with the line.
        /// </summary>
        public int SalarySheetMasterId { get; set; }
        public int EmployeeId { get; set; }
        public int Present { get; set; }
        public int Absent { get; set; }
        public int AbsentDays { get; set; }
        public decimal AbsentAmount { get; set; }
        public decimal BasicAmount { get; set; }
        public decimal OverTimeRate { get; set; }
        public decimal OverTime { get; set; }
        public decimal OverTimeHours { get; set; }
        public decimal OverTimeAmount { get; set; }
        public decimal Fine { get; set; }
        public decimal Advance { get; set; }
        public decimal Installment { get; set; }
        public decimal AddDeductionAmount { get; set; }
        public decimal GrossAmount { get; set; }
        public decimal GrandTotal { get; set; }
        public decimal Payable { get; set; }
    }
}
