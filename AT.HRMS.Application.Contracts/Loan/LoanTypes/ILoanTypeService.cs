using Volo.Abp.Application.Services;

namespace AT.HRMS.Loan.LoanTypes
{
    /// <summary>
    /// Loan types.
    /// </summary>
    public interface ILoanTypeService : IApplicationService
    {
    }
}
