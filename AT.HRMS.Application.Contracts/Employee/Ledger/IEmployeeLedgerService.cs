using Volo.Abp.Application.Services;

namespace AT.HRMS.Employee.Ledger
{
    /// <summary>
    /// Employee ledger entries and the salary posting to them.
    /// </summary>
    public interface IEmployeeLedgerService : IApplicationService
    {
    }
}
