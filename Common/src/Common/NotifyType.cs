namespace Common
{
    /// <summary>How a notice is sent; Email is e-mail (once also written EMAIL, GAPS.md 8.1).</summary>
    public enum NotifyType { ALL, Email }
}
