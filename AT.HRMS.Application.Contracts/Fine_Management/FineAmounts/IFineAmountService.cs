using Volo.Abp.Application.Services;

namespace AT.HRMS.Fine_Management.FineAmounts
{
    /// <summary>
    /// Fines entered as an amount, with invoice numbers.
    /// </summary>
    public interface IFineAmountService : IApplicationService
    {
    }
}
