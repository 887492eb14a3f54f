namespace Common
{
    /// <summary>
    /// Status of an appointment, stored as its member name. OPEN/New/BOOKED and CLOSED/Fullfilled are
    /// names the code writes and reads for the same states (GAPS.md 8.1); the callers are pointed at one
    /// name by the later issues.
    /// </summary>
    public enum ApptStatus
    {
        NOTSET, New, OPEN, BOOKED, PROCESSING, CLOSED, Fullfilled, CANCELLED,
        NOTPAIDYET, PARTIALPAID, FULLPAID, OVERPAID
    }
}
