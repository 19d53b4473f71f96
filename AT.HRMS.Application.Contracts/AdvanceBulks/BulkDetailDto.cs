using Volo.Abp.Application.Dtos;

namespace AT.HRMS.AdvanceBulks
{
    /// <summary>
    /// One employee's line in a bulk advance.
    /// </summary>
    public class BulkDetailDto : EntityDto<int>
    {
        public int AdvanceBulkId { get; set; }
        public int EmployeeId { get; set; }
        public decimal Earnings { get; set; }
        public int Attendance { get; set; }
        public decimal Amount { get; set; }
    }
}
