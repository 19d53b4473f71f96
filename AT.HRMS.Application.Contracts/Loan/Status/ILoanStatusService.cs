using Volo.Abp.Application.Services;

namespace AT.HRMS.Loan.Status
{
    /// <summary>
    /// Loan statuses.
    /// </summary>
    public interface ILoanStatusService : IApplicationService
    {
    }
}
