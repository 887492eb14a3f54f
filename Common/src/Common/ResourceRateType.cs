namespace Common
{
    /// <summary>Stored as text in ResourceInfo.RateType: an hourly amount or a percentage of the fee.</summary>
    public enum ResourceRateType { HOURLY, PERCMT }
}
