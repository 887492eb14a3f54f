namespace Common
{
    /// <summary>What an appointment notice is about; Create is a new booking (once also written BOOKING, GAPS.md 8.1).</summary>
    public enum NotifyEventType { Create, Modify, Cancel }
}
