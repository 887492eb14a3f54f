namespace Common.Util
{
    /// <summary>
    /// A single-member enum; Debug has the value 0.
    /// </summary>
    public enum LogLevel { Debug }
}
