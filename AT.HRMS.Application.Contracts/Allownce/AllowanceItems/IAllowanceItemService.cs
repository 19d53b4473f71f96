using Volo.Abp.Application.Services;

namespace AT.HRMS.Allownce.AllowanceItems
{
    /// <summary>
    /// Create, read, update and delete of allowance items.
    /// </summary>
    public interface IAllowanceItemService : IApplicationService
    {
    }
}
