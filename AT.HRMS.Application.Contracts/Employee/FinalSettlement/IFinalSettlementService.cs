using Volo.Abp.Application.Services;

namespace AT.HRMS.Employee.FinalSettlement
{
    /// <summary>
    /// Create, read, update and delete of final settlements.
    /// </summary>
    public interface IFinalSettlementService : IApplicationService
    {
    }
}
