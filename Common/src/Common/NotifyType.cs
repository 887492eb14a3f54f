namespace Common
{
    /// <summary>Email and EMAIL are both used for e-mail (GAPS.md 8.1).</summary>
    public enum NotifyType { ALL, Email, EMAIL }
}
