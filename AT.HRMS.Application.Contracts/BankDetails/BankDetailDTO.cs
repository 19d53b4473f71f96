using Volo.Abp.Application.Dtos;

namespace AT.HRMS.BankDetails
{
    /// <summary>
    /// Bank account as returned to clients.
    /// </summary>
    public class BankDetailDTO : EntityDto<int>
    {
        public int EmployeeId { get; set; }
        public int BankId { get; set; }
        public string? AccountNumber { get; set; }
        public string? AccountName { get; set; }
        public string? BranchName { get; set; }
    }
}
