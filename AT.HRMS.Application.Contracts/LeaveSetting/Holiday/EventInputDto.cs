namespace AT.HRMS.LeaveSetting.Holiday
{
    /// <summary>
    /// A holiday shaped as a one-day calendar event.
    /// </summary>
    public class EventInputDto
    {
        public string Id { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        public string Start { get; set; } = string.Empty;
        public string End { get; set; } = string.Empty;
        public string? BackgroundColor { get; set; }
    }
}
