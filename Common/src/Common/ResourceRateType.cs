namespace Common
{
    /// <summary>Stored as text in ResourceInfo.RateType: an hourly amount, a percentage of the fee, or BASE (no commission).</summary>
    public enum ResourceRateType { HOURLY, PERCMT, BASE }
}
