namespace Common
{
    /// <summary>How a notice is sent; Email is e-mail.</summary>
    public enum NotifyType { ALL, Email }
}
