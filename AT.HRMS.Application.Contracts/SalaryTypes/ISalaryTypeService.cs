using Volo.Abp.Application.Services;

namespace AT.HRMS.SalaryTypes
{
    /// <summary>
    /// Application service over salary types.
    /// </summary>
    public interface ISalaryTypeService : IApplicationService
    {
    }
}
