namespace Common
{
    /// <summary>
    /// Status of an appointment, stored as its member name (SQL compares the text, e.g. 'NEW', 'CANCELLED').
    /// </summary>
    public enum ApptStatus
    {
        NOTSET, NEW, PROCESSING, CLOSED, CANCELLED,
        NOTPAIDYET, PARTIALPAID, FULLPAID, OVERPAID
    }
}
