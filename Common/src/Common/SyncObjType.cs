namespace Common
{
    /// <summary>
    /// Object kinds, numbered 0 to 4 in declared order.
    /// </summary>
    public enum SyncObjType { APPT, CLIENT, CLIINFO, HRM_RESOURCE, HRM_SERVICE }
}
