using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Loan.LoanApproves
{
    /// <summary>
    /// An approved loan record.
    /// </summary>
    public class LoanApprovedDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
    }
}
