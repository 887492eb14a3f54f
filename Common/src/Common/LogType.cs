namespace Common
{
    /// <summary>
    /// Log categories, numbered 0 to 4 in declared order.
    /// </summary>
    public enum LogType { INFO, WARN, ERROR, APP, USER }
}
