using System;

namespace AT.HRMS.Allownce.FuelAllowance
{
    /// <summary>
    /// Input for creating or updating a fuel rate.
    /// </summary>
    public class CreateUpdateFuelRateDto
    {
        public DateTime TransactionDate { get; set; }
        public int MonthId { get; set; }
        public int YearId { get; set; }
        public decimal Amount { get; set; }
    }
}
