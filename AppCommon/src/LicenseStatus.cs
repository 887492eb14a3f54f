namespace Common
{
    /// <summary>The state of a product's licence key (LicenseManager.GetLicenseStatus); Good is a valid, unexpired key.</summary>
    public enum LicenseStatus
    {
        NotInstalled, InvalidKey, Expired, Good
    }
}
