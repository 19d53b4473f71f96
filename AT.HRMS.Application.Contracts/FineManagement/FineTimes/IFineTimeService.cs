using Volo.Abp.Application.Services;

namespace AT.HRMS.FineManagement.FineTimes
{
    /// <summary>
    /// Fines worked out from hours and a rate, with invoice numbers.
    /// </summary>
    public interface IFineTimeService : IApplicationService
    {
    }
}
