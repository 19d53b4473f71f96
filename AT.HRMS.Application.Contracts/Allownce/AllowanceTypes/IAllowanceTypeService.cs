using Volo.Abp.Application.Services;

namespace AT.HRMS.Allownce.AllowanceTypes
{
    /// <summary>
    /// Create, read, update and delete of allowance types.
    /// </summary>
    public interface IAllowanceTypeService : IApplicationService
    {
    }
}
