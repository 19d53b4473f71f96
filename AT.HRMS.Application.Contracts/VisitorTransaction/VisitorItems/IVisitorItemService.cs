using Volo.Abp.Application.Services;

namespace AT.HRMS.VisitorTransaction.VisitorItems
{
    /// <summary>
    /// Create, read, update and delete of visitors' items.
    /// </summary>
    public interface IVisitorItemService : IApplicationService
    {
    }
}
