namespace Common
{
    /// <summary>Good, VALID and Authorized are one status (PLAN.md): the last two are other names of Good.</summary>
    public enum LicenseStatus
    {
        NotInstalled, InvalidKey, Expired, Good,
        VALID = Good,
        Authorized = Good
    }
}
