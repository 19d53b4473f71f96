using Volo.Abp.Application.Services;

namespace AT.HRMS.PayRoll.SalarySheetMasters
{
    /// <summary>
    /// Salary sheets of a department for a date range, saved with their lines.
    /// </summary>
    public interface ISalarySheetmasterService : IApplicationService
    {
    }
}
