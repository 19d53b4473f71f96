using System;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Allownce.FuelAllowance
{
    /// <summary>
    /// A fuel rate for one month and year.
    /// </summary>
    public class FuelRateDto : EntityDto<int>
    {
        public DateTime TransactionDate { get; set; }
        public int MonthId { get; set; }
        public int YearId { get; set; }
        public decimal Amount { get; set; }
    }
}
