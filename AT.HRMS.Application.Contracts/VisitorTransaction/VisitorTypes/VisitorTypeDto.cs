using Volo.Abp.Application.Dtos;

namespace AT.HRMS.VisitorTransaction.VisitorTypes
{
    /// <summary>
    /// Visitor type as shown to clients.
    /// </summary>
    public class VisitorTypeDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
    }
}
