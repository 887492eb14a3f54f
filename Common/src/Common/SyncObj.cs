namespace Common
{
    /// <summary>An entity whose changes are recorded in SYNCINFO by checksum and object type.</summary>
    public interface SyncObj
    {
        string getCheckSum();
        string getObjType();
    }
}
