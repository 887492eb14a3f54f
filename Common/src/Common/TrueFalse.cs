namespace Common
{
    /// <summary>Boolean settings are stored as "T" or "F".</summary>
    public enum TrueFalse { T, F }
}
