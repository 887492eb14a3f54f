namespace Common
{
    /// <summary>BOOKING and Create are read and written for the same event (GAPS.md 8.1).</summary>
    public enum NotifyEventType { Create, BOOKING, Modify, Cancel }
}
