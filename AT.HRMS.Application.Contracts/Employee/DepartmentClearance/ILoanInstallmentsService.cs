using Volo.Abp.Application.Services;

namespace AT.HRMS.Employee.DepartmentClearance
{
    /// <summary>
    /// Department clearances.
    /// </summary>
    public interface ILoanInstallmentsService : IApplicationService
    {
    }
}
