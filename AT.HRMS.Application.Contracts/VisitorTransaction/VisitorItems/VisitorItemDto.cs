using Volo.Abp.Application.Dtos;

namespace AT.HRMS.VisitorTransaction.VisitorItems
{
    /// <summary>
    /// Visitor's item as shown to clients, with its visit's name.
    /// </summary>
    public class VisitorItemDto : EntityDto<int>
    {
        public int VisitorTransactionId { get; set; }
        public string? VisitorTransactionName { get; set; }
        public string Name { get; set; } = string.Empty;
    }
}
