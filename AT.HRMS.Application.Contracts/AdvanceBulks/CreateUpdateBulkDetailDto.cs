namespace AT.HRMS.AdvanceBulks
{
    /// <summary>
    /// Input for one employee's line in a bulk advance.
    /// </summary>
    public class CreateUpdateBulkDetailDto
    {
        public int EmployeeId { get; set; }
        public decimal Earnings { get; set; }
        public int Attendance { get; set; }
        public decimal Amount { get; set; }
    }
}
