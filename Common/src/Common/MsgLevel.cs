namespace Common
{
    /// <summary>
    /// Severities numbered 0 to 3, from INFO to CRITICAL.
    /// </summary>
    public enum MsgLevel { INFO, WARN, ERROR, CRITICAL }
}
