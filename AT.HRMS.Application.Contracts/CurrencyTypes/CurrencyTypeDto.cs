using Volo.Abp.Application.Dtos;

namespace AT.HRMS.CurrencyTypes
{
    /// <summary>
    /// Currency type as returned to clients.
    /// </summary>
    public class CurrencyTypeDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }
}
