using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Loan.LoanTypes
{
    /// <summary>
    /// A loan type.
    /// </summary>
    public class LoanTypeDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
    }
}
