using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Loan.Status
{
    /// <summary>
    /// A loan status.
    /// </summary>
    public class LoanStatusDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
    }
}
