using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Expenses.PaymentMethods
{
    /// <summary>
    /// Payment method as shown to clients.
    /// </summary>
    public class PaymentMethodDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
    }
}
