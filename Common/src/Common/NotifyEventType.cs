namespace Common
{
    /// <summary>What an appointment notice is about; Create is a new booking.</summary>
    public enum NotifyEventType { Create, Modify, Cancel }
}
