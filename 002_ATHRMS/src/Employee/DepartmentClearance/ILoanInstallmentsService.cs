using Volo.Abp.Application.Services;

namespace AT.HRMS.Employee.DepartmentClearance
{
    /// <summary>
    /// Loan installments.
    /// </summary>
    public interface ILoanInstallmentsService : IApplicationService
    {
    }
}
