namespace Common
{
    /// <summary>Stored as text in ResourceInfo.RateType. BASE/HOURLY are written, PER_HOUR/PERCMT/Amount read (GAPS.md 8.1).</summary>
    public enum ResourceRateType { BASE, HOURLY, PER_HOUR, PERCMT, Amount }
}
