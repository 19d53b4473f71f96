using Volo.Abp.Application.Services;

namespace AT.HRMS.VisitorTransaction.VisitorTypes
{
    /// <summary>
    /// Create, read, update and delete of visitor types.
    /// </summary>
    public interface IVisitorTypeService : IApplicationService
    {
    }
}
