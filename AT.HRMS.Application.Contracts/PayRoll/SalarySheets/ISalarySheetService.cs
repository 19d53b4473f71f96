using Volo.Abp.Application.Services;

namespace AT.HRMS.PayRoll.SalarySheets
{
    /// <summary>
    /// Create, read, update and delete of salary sheet lines.
    /// </summary>
    public interface ISalarySheetService : IApplicationService
    {
    }
}
