namespace AT.HRMS.VisitorTransaction.VisitorItems
{
    /// <summary>
    /// Input for an item a visitor brings in.
    /// </summary>
    public class CreateUpdateVisitorItemDto
    {
        public int VisitorTransactionId { get; set; }
        public string Name { get; set; } = string.Empty;
    }
}
